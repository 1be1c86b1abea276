/*
 * Shows one of four themed child models for a projectile and spins it. setTheme activates the
 * model for the current theme from ThemeManager and deactivates the other three. It runs in Start
 * and again from activate, so a reused projectile picks up any theme change made since it was
 * created. Update adds RotationSpeed, in degrees per second, to each Euler angle every frame.
 */
using UnityEngine;

public class SpikeBallProjectileRender : MonoBehaviour 
{
    public GameObject MedievalThemeProjectile; 
    public GameObject OrientalThemeProjectile;
    public GameObject OceanThemeProjectile;
    public GameObject DesertThemeProjectile;

    /// <summary>
    /// Zero by default, so the projectile does not spin unless this is set in the inspector.
    /// </summary>
    public Vector3 RotationSpeed = new Vector3(0, 0, 0);
    
    void Start()
    {
        setTheme(ThemeManager.getCurrentTheme());
    }

    void Update () 
    {
        // Example: a z speed of 90 at 60 frames per second adds 1.5 degrees to z each frame.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x + RotationSpeed.x * Time.deltaTime,
                                            transform.eulerAngles.y + RotationSpeed.y * Time.deltaTime,
                                            transform.eulerAngles.z + RotationSpeed.z * Time.deltaTime);
    }

    private void setTheme(Themes theme)
    {
        // A theme with no case here leaves every model's active state unchanged.
        switch (theme)
        {
            case Themes.Medieval:
                MedievalThemeProjectile.SetActiveRecursively(true);
                OrientalThemeProjectile.SetActiveRecursively(false);
                OceanThemeProjectile.SetActiveRecursively(false);
                DesertThemeProjectile.SetActiveRecursively(false);
                break;
            case Themes.Oriental:
                MedievalThemeProjectile.SetActiveRecursively(false);
                OrientalThemeProjectile.SetActiveRecursively(true);
                OceanThemeProjectile.SetActiveRecursively(false);
                DesertThemeProjectile.SetActiveRecursively(false);
                break;
            case Themes.Ocean:
                MedievalThemeProjectile.SetActiveRecursively(false);
                OrientalThemeProjectile.SetActiveRecursively(false);
                OceanThemeProjectile.SetActiveRecursively(true);
                DesertThemeProjectile.SetActiveRecursively(false);
                break;
            case Themes.Desert:
                MedievalThemeProjectile.SetActiveRecursively(false);
                OrientalThemeProjectile.SetActiveRecursively(false);
                OceanThemeProjectile.SetActiveRecursively(false);
                DesertThemeProjectile.SetActiveRecursively(true);
                break;
        }
    }

    public void activate()
    {
        setTheme(ThemeManager.getCurrentTheme());
    }
}
