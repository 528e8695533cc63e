/*
 * On each level load, activates or deactivates the object and its children by whether the level's
 * vehicle is listed in vehicles. disableForSelected inverts the result, hiding the object for
 * listed vehicles instead.
 */
using UnityEngine;

public class EnableObjectForVehicle : MonoBehaviour
{
	public bool disableForSelected = false;
	public VehicleType[] vehicles;
	
	private void Awake()
	{
        // The static subscription is removed in OnDestroy.
        LevelManager.LevelLoaded += HandleLevelManagerInstanceLevelLoaded;
	}

    private void OnDestroy()
    {
        LevelManager.LevelLoaded -= HandleLevelManagerInstanceLevelLoaded;
    }

    private void HandleLevelManagerInstanceLevelLoaded()
    {
        bool fit = false;
        foreach ( var vehicle in vehicles )
        {
            if ( Glob.LevelData.Vehicle == vehicle )
            {
                if ( !fit ) fit = true;
            }
        }
        // With no match and disableForSelected off, the object is hidden.
        gameObject.SetActiveRecursively( fit ? !disableForSelected : disableForSelected );
    }
}
