/*
 * Gives a renderer the material that matches the current theme and its own object type, taken from
 * the scene's ThemesMaterialsSingleton. It applies the theme once in Awake and again whenever
 * setToCurrentTheme is called, for instance by the ground and props controllers' refresh methods.
 * The material is chosen by a two-level switch: object type first, then theme.
 */
using UnityEngine;

public class SetGameThemeMaterial : MonoBehaviour {
	
	/// <summary>
	/// Selects which material group setTheme reads: the texture packs, the ground set, the
	/// background set or one of the three river slots.
	/// </summary>
	public	enum		ThemedObjectTypes {Props, Ground, Background, RiverMain, RiverVariation1, RiverVariation2};
	public	ThemedObjectTypes	ObjectType = ThemedObjectTypes.Props;
	
	/// <summary>
	/// This runs in Awake, so the tagged ThemesMaterialsSingleton object must already be active in
	/// the scene; the first ThemeManager access here loads the saved theme.
	/// </summary>
	void Awake () {
		setToCurrentTheme();
	}
	
	/// <summary>
	/// Each object type maps each of the four themes to one material field; any other theme value
	/// leaves the renderer's material unchanged.
	/// </summary>
	public void setTheme(Themes theme)
	{
		
		switch(ObjectType)
		{
			case ThemedObjectTypes.Props:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.TexturePacks.MatMedievalTheme;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.TexturePacks.MatOrientalTheme;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.TexturePacks.MatOceanTheme;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.TexturePacks.MatDesertTheme;
					break;
				}
				break;
			case ThemedObjectTypes.Ground:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundMedievalLeft;
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundMedievalRight;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundOrientalLeft;
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundOrientalRight;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundOceanLeft;
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundOceanRight;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundDesertLeft;
					renderer.material = ThemesMaterialsSingleton.Instance.GroundMaterials.MatGroundDesertRight;
					break;
				}
				break;
			// Background objects take one material per theme from the background group.
			case ThemedObjectTypes.Background:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.BackgroundMaterials.MatMedievalBackground;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.BackgroundMaterials.MatOrientalBackground;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.BackgroundMaterials.MatOceanBackground;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.BackgroundMaterials.MatDesertBackground;
					break;
				}
				break;
			// The three river types read the same river group and differ only in which slot they
			// use for each theme: the main one or one of the two variations.
			case ThemedObjectTypes.RiverMain:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatMedievalRiverMain;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOrientalRiverMain;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOceanRiverMain;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatDesertRiverMain;
					break;
				}
				break;
			case ThemedObjectTypes.RiverVariation1:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatMedievalRiverVariation1;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOrientalRiverVariation1;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOceanRiverVariation1;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatDesertRiverVariation1;
					break;
				}
				break;
			case ThemedObjectTypes.RiverVariation2:
				switch(theme)
				{
				case Themes.Medieval:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatMedievalRiverVariation2;
					break;
				case Themes.Oriental:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOrientalRiverVariation2;
					break;
				case Themes.Ocean:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatOceanRiverVariation2;
					break;
				case Themes.Desert:
					renderer.material = ThemesMaterialsSingleton.Instance.RiverVariations.MatDesertRiverVariation2;
					break;
				}
				break;
		}
	}
	
	/// <summary>
	/// Reads the theme again on each call, so calling it after the theme changes applies the new
	/// one.
	/// </summary>
	public void setToCurrentTheme()
	{
		Themes	current_theme = ThemeManager.getCurrentTheme();
		setTheme(current_theme);
	}
}
