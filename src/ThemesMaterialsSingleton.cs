/*
 * Keeps the materials for each theme on one tagged scene object, grouped into texture pack,
 * ground, river and background sets. SetGameThemeMaterial reads them through the static Instance,
 * which finds the object by its tag on first use and caches it.
 */
using UnityEngine;

public class ThemesMaterialsSingleton : MonoBehaviour {
	
	/// <summary>
	/// Marked serializable so that each group shows in the inspector as a nested block of the
	/// component and is saved with it.
	/// </summary>
	[System.Serializable]
	public class ClassTexturePacks {
		public	Material	MatMedievalTheme	= null;
		public	Material	MatOrientalTheme	= null;
		public	Material	MatOceanTheme	= null;
		public	Material	MatDesertTheme		= null;
	}
	
	[System.Serializable]
	public class ClassGroundMaterials {
		public	Material	MatGroundMedievalLeft	= null;
		public	Material	MatGroundMedievalRight	= null;
		public	Material	MatGroundOrientalLeft	= null;
		public	Material	MatGroundOrientalRight	= null;
		public	Material	MatGroundOceanLeft	= null;
		public	Material	MatGroundOceanRight	= null;
		public	Material	MatGroundDesertLeft	= null;
		public	Material	MatGroundDesertRight	= null;
	}
	
	[System.Serializable]
	public class ClassRiverVariations {
		public	Material	MatMedievalRiverMain	= null;
		public	Material	MatMedievalRiverVariation1	= null;
		public	Material	MatMedievalRiverVariation2	= null;
		public	Material	MatOrientalRiverMain	= null;
		public	Material	MatOrientalRiverVariation1	= null;
		public	Material	MatOrientalRiverVariation2	= null;
		public	Material	MatOceanRiverMain	= null;
		public	Material	MatOceanRiverVariation1	= null;
		public	Material	MatOceanRiverVariation2	= null;
		public	Material	MatDesertRiverMain	= null;
		public	Material	MatDesertRiverVariation1	= null;
		public	Material	MatDesertRiverVariation2	= null;
	}
	
	[System.Serializable]
	public class ClassBackgrounds {
		public	Material	MatMedievalBackground	= null;
		public	Material	MatOrientalBackground	= null;
		public	Material	MatOceanBackground	= null;
		public	Material	MatDesertBackground	= null;
	}

	public	ClassTexturePacks			TexturePacks;
	public	ClassGroundMaterials		GroundMaterials;
	public	ClassRiverVariations		RiverVariations;
	public	ClassBackgrounds		BackgroundMaterials;

	
	
    private static ThemesMaterialsSingleton instance;

    public static ThemesMaterialsSingleton Instance
    {
        get
        {
            if (instance == null)
            {
                // FindGameObjectWithTag finds only active objects, and a cached instance that
                // Unity has destroyed compares equal to null, so the lookup runs again after a
                // scene change.
                instance = GameObject.FindGameObjectWithTag("ThemesMaterialsSingleton")
                                                  .GetComponent<ThemesMaterialsSingleton>();
				
				// This check covers a tagged object that has no ThemesMaterialsSingleton
				// component.
				if(instance == null)
				{
					Debug.LogError("Error: failed to set up theme material.");
				}
            }

            return instance;
        }
    }
	
}
