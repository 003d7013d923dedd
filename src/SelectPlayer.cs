/*
 * Shows this sprite only when thisIsPlayer matches the static PlayerCustomization.playerActive,
 * and hides it once any lost flag is set. stealthSprite and vanishSprite switch its alpha between
 * 0.3 and 1.
 */
using UnityEngine;

public class SelectPlayer : MonoBehaviour
{
    
    public int thisIsPlayer;
    SpriteRenderer playerSprite;
    bool playerActive;


	// Use this for initialization
	void Start ()
	{
		if(thisIsPlayer == PlayerCustomization.playerActive)
		{
            GetComponent<Renderer>().enabled = true;
            // playerSprite is fetched only for the matching instance, and playerActive guards both
            // alpha methods, so calls on other instances do nothing.
            playerSprite = GetComponent<SpriteRenderer>();
            playerActive = true;
		}
		else
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

        if(Highscore.lost || HighscoreM2.lost || HighscoreM3.lost || HighscoreStealth.lost)
        {
            GetComponent<Renderer>().enabled = false;
        }

    
	}

    public void stealthSprite()
    {
        if (playerActive)
        {
            Color tempColor = playerSprite.color;
            tempColor.a = 0.3f;

            playerSprite.color = tempColor;
        }
    }

    public void vanishSprite()
    {
        if (playerActive)
        {
            Color tempColor = playerSprite.color;
            tempColor.a = 1f;

            playerSprite.color = tempColor;
        }
    }

}
