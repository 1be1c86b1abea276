/*
 * Scales a bar by the dragon's health fraction and tints it along the colors gradient. When health
 * drops, it also flashes a separate feedback renderer. Each Update compares health with the
 * previous frame's value. A drop restarts a fade of the feedback material from alpha 1 to 0 over
 * DamageEffectDuration seconds.
 */
using UnityEngine;

public class LifeMeter : MonoBehaviour
{
    public Dragon dragon;
    public Color[] colors;
    private float originalScale;
    /// <summary>
    /// Starts at 0, so the first positive reading is only recorded and causes no flash.
    /// </summary>
    private float LastDragonHealth;
	public Renderer     DamageFeedbackRenderer                      = null;
	private Material    DamageFeedbackMaterial                      = null;
	private Color       DamageFeedbackColorStart;
	private Color       DamageFeedbackColorEnd;
	private float       damage_effect_elapsed                       = 0f;
	public float        DamageEffectDuration                        = 1.5f;

	void Start()
	{
		originalScale = transform.localScale.y;
        this.renderer.material.color = colors[0];
		
		DamageFeedbackMaterial = DamageFeedbackRenderer.material;
		DamageFeedbackColorStart = DamageFeedbackMaterial.color;
		DamageFeedbackColorEnd = DamageFeedbackMaterial.color;
		
		DamageFeedbackColorStart.a = 1f;
		DamageFeedbackColorEnd.a = 0f;
		
		DamageFeedbackMaterial.color = DamageFeedbackColorEnd;
		// Setting elapsed to the full duration keeps the fade idle until the first hit.
		damage_effect_elapsed = DamageEffectDuration;
	}

    void Update()
    {
		float currHealth = this.dragon.GetHPPercent();
		// Only a decrease triggers the flash. An increase, such as healing, just updates the
		// stored value.
		if (currHealth < LastDragonHealth) {
			LastDragonHealth = currHealth;
			detectedDragonHit();
		}
		else if (currHealth > LastDragonHealth) {
			LastDragonHealth = currHealth;
		}
		
		
		// Lerp reaches the fully transparent end color once elapsed reaches the duration.
		if (damage_effect_elapsed < DamageEffectDuration) {
			damage_effect_elapsed += Time.deltaTime;
			DamageFeedbackMaterial.color = Color.Lerp( DamageFeedbackColorStart, DamageFeedbackColorEnd, damage_effect_elapsed/DamageEffectDuration);
		}

        Vector3 scale = this.transform.localScale;
        scale.y = this.dragon.GetHPPercent() * originalScale;
        this.transform.localScale = scale;

        // The scale is updated before this early return, so at zero health the bar shrinks to
        // nothing and keeps its last tint.
        if (this.dragon.GetHPPercent() <= 0) {
            return;
        }

        // Maps lost health onto the color index range 0 to Length-1. With 3 colors and 25% health,
        // i = 0.75 / 0.5 = 1.5, so the tint is halfway between colors[1] and colors[2]. At full
        // health i is 0, giving colors[0].
        float i = ( 1f - this.dragon.GetHPPercent()) / (1f / ( this.colors.Length-1));
        Color c1 = this.colors[ Mathf.FloorToInt(i)];
        Color c2 = this.colors[ Mathf.CeilToInt(i)];
        Color c3 = Color.Lerp( c1, c2, i - Mathf.FloorToInt(i));
		
		
        this.renderer.material.color = c3;
    }
	
	void detectedDragonHit() {
		DamageFeedbackMaterial.color = DamageFeedbackColorStart;
		damage_effect_elapsed = 0f;
	}
}
