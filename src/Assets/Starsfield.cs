/*
 * Scatters NumberOfStars sprites at random screen positions, each copied from one of three layer
 * templates and tinted one of three colors, and keeps them in a list. Each frame, any star whose x
 * has dropped below zero is moved back to the right side at a random height.
 */
using System.Collections.Generic;


using UnityEngine;
public class Starsfield : MonoBehaviour
{
    public tk2dSprite Layer1Star;
    public tk2dSprite Layer2Star;
    public tk2dSprite Layer3Star;
    public int NumberOfStars = 100;

    public int ScreenWidth = 1024;
    public int ScreenHeight = 768;

    private List<tk2dSprite> mpStars = new List<tk2dSprite>();

    private Color[] mpColors = {Color.white, Color.yellow, Color.gray};

    private List<tk2dSprite> mpLayerStars = new List<tk2dSprite>();

	// Use this for initialization
	private void Start ()
	{
        mpLayerStars.Add(Layer1Star);
        mpLayerStars.Add(Layer2Star);
        mpLayerStars.Add(Layer3Star);

        for (int i = 0; i < NumberOfStars; ++i)
	    {
	        // Integer Random.Range excludes its max, so x falls in 0 to ScreenWidth-1 and y falls
	        // in 0 to ScreenHeight-1.
	        Vector3 position = new Vector3(UnityEngine.Random.Range(0, ScreenWidth),UnityEngine.Random.Range(0, ScreenHeight), 0);

	        // An index from 0 to 2 picks one of the three templates added above, and the same
	        // range picks a color from mpColors.
	        tk2dSprite star = (tk2dSprite)Instantiate(mpLayerStars[UnityEngine.Random.Range(0, 3)], position, Quaternion.identity);
            star.color = mpColors[UnityEngine.Random.Range(0, 3)];
	        mpStars.Add(star);
        }
    }
	
	// Update is called once per frame
	private void Update ()
	{
	    foreach (tk2dSprite star in mpStars)
	    {
	        if (star.transform.position.x < 0)
	        {
	            Vector3 pos = new Vector3(UnityEngine.Random.Range(ScreenWidth + 10, ScreenWidth), UnityEngine.Random.Range(0,ScreenHeight), 0);

	            star.transform.position = pos;
	        }
	    }

	}
}
