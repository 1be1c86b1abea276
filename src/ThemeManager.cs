/*
 * Holds the chosen dragon and theme in a lazily created singleton, which is not a component, and
 * stores the dragon in PlayerPrefs. The first access through instance loads the saved dragon and
 * derives the theme from it; toggling or setting the dragon saves it again. Water dragon ownership
 * is kept separately, through HashToPlayerPrefs under the shop key.
 */
using UnityEngine;

public class ThemeManager {


	/// <summary>
	/// Integer codes written to PlayerPrefs for each dragon.
	/// </summary>
	private		const		int			InvalidDragon = 0;
	private		const		int			NormalDragon = 1;
	private		const		int			WaterDragon = 2;

	// Inserted according to:
	// http://en.wikibooks.org/wiki/Optimizing_C%2B%2B/General_optimization_techniques/Singletons
	private		ThemeManager()
	{
		// The constructor stores itself in _instance, so the getter can discard the result of new.
		_instance = this;

		impLoadCurrentDragonAndTheme();
	}
	
	private			static		ThemeManager			_instance	= null;
	
	public		static		ThemeManager			instance
	{
		get
		{
			if(_instance == null)
			{
				new ThemeManager();
			}
			
			return _instance;
		}
	}
	
	public		Themes					CurrentTheme
	{
		get
		{
			return current_theme;
		}
		
		set
		{
			current_theme = value;
		}
	}
	
	
	public		DragonsTypes				CurrentDragon
	{
		get
		{
			return current_dragon;
		}
		
		set
		{
			current_dragon = value;
		}
	}
	
	Themes				current_theme;
	bool				water_dragon_bought;
	DragonsTypes		current_dragon;
	
	string				water_dragon_string_for_shop = "WaterDragonTheme"; // for implementing a shop
	string				water_dragon_string_for_theme = "LastChosenDragon"; // for saving which theme it was last time the user played
	
	private void impLoadCurrentDragonAndTheme()
	{
		if(PlayerPrefs.HasKey(water_dragon_string_for_theme))
		{
			// A stored water dragon counts only if it was bought; otherwise, like a zero code, it
			// falls back to the normal dragon and the medieval theme. A code other than 0, 1 or 2
			// leaves both fields at their enum defaults.
			switch(PlayerPrefs.GetInt(water_dragon_string_for_theme, InvalidDragon))
			{
				case InvalidDragon:
					current_theme = Themes.Medieval;
					current_dragon = DragonsTypes.NormalDragon;
					break;
				
				case NormalDragon:
					current_theme = Themes.Medieval;
					current_dragon = DragonsTypes.NormalDragon;
					break;
				
				case WaterDragon:
					if(boughtWaterDragon())
					{
						current_theme = Themes.Oriental;
						current_dragon = DragonsTypes.WaterDragon;
					}
					else
					{
						current_theme = Themes.Medieval;
						current_dragon = DragonsTypes.NormalDragon;
					}
				
					break;
			}
		
		}
		else // no player preferences. init with first theme and dragon
		{
			current_theme = Themes.Medieval;
			current_dragon = DragonsTypes.NormalDragon;
			
		}
	}
	
	/// <summary>
	/// Only the dragon is written; the theme is rebuilt from it on the next load.
	/// </summary>
	private void impSaveCurrentDragon()
	{
		switch(current_dragon)
		{
		case DragonsTypes.NormalDragon:
			PlayerPrefs.SetInt(water_dragon_string_for_theme, NormalDragon);
			break;
		case DragonsTypes.WaterDragon:
			PlayerPrefs.SetInt(water_dragon_string_for_theme, WaterDragon);
			break;
		}
	}

	/// <summary>
	/// Flips between the two dragon and theme pairs and saves the new dragon.
	/// </summary>
	private DragonsTypes impToggleCurrentDragonAndTheme()
	{
		// Works on the same object as this, through the static accessor.
		if(instance.current_dragon == DragonsTypes.NormalDragon)
		{
			instance.current_theme = Themes.Oriental;
			instance.current_dragon = DragonsTypes.WaterDragon;
		}
		else
		{
			instance.current_theme = Themes.Medieval;
			instance.current_dragon = DragonsTypes.NormalDragon;
		}
		instance.impSaveCurrentDragon();
		
		return instance.current_dragon;
	}
	
	public static Themes getCurrentTheme() {
		return instance.current_theme;
	}
	
	public static DragonsTypes getCurrentDragon() {
		return instance.current_dragon;
	}
	
	/// <summary>
	/// Sets only the dragon; the theme stays as it is until the next load derives it.
	/// </summary>
	public static void SetCurrentDragon(DragonsTypes type) {
		instance.CurrentDragon = type;
		instance.impSaveCurrentDragon();
	}
	
	public static DragonsTypes toggleCurrentDragonAndTheme()
	{
		return instance.impToggleCurrentDragonAndTheme();
	}
	
	public static bool boughtWaterDragon()
	{
		return HashToPlayerPrefs.isUniqueHashOnPlayerPrefs(instance.water_dragon_string_for_shop);
	}
	
	public static void buyWaterDragon(bool restored)
	{
		// Restored purchases skip the purchase log but still record ownership.
		if(!restored)
			LogEvents.logWaterDragonSuccessfullyBought(); // log this event
		
		HashToPlayerPrefs.saveUniqueHashOnPlayerPrefs(instance.water_dragon_string_for_shop);
	}
}
