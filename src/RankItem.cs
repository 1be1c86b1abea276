/*
 * Fills one row of the ranking display from Rank at the given position, and lets the player rename
 * the row of their latest score. Start shows the number, points and name. It highlights the row
 * when its position matches the rank stored by Score, and fills an empty name from the GameCenter
 * login name when logged in. Tapping that row opens the on-screen keyboard. Update copies each
 * change in the keyboard text to the label and saves it through Rank.SetName.
 */
using UnityEngine;

public class RankItem : MonoBehaviour {
    public int position;
    public TextMesh number;
    public TextMesh player;
    public TextMesh points;
    public Transform bg;
    public Color currentColor;
    public Color currentBgColor;
    private bool current = false;
	private TouchScreenKeyboard keyboard;
	private string lastText;
	public bool editable = true;

    // Use this for initialization
    void Start()
    {
        TouchController.AddTouchProcessor(typeof(ButtonTouchProcessor));
        gameObject.layer = LayerMask.NameToLayer("Button");

        // Hides the background on odd positions so that rows alternate.
        if (position % 2 != 0)
            bg.gameObject.SetActiveRecursively(false);

        number.text = (position + 1) + ".";
        points.text = Rank.GetPoints(position).ToString();
        player.text = Rank.GetName(position);
		// lastText holds the name last shown, so Update writes only when the keyboard text differs
		// from it.
		lastText = player.text;
		if(editable)
		{
			bg.renderer.material.color = currentBgColor;
			if (Score.Get("Rank") == position)
			{
				number.renderer.material.color = currentColor;
				points.renderer.material.color = currentColor;
				player.renderer.material.color = currentColor;
				current = true;
			}
			if(current && player.text == string.Empty)
			{
				 if (!GameCenter.loginSuccess)
					 player.text = "Tap to change";
             
                 else
                 {
                     lastText = GameCenter.userLogin;
                     player.text = GameCenter.userLogin;
                     Rank.SetName(position, lastText);
                 }
			}
			
		}
    }
	
	void Update()
	{
		if(keyboard!=null)
		if(!keyboard.text.Equals(lastText))
		{
			lastText = keyboard.text;
			player.text = keyboard.text;
			Rank.SetName(position, keyboard.text);
		}
	}
	
	void OnTap()
	{
        if ( current )
        {
            keyboard = TouchScreenKeyboard.Open(player.text, TouchScreenKeyboardType.Default);
        }
	}
}
