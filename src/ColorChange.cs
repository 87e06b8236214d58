/*
 * Blends four shared materials toward target colors that cycle through four public palettes. Start
 * blacks the materials and sets initial targets, then a coroutine advances every target one step
 * each LevelProperties.colorChangeSeconds. Update moves each material part of the way to its
 * target every frame. It also publishes material C's color, alpha kept, in the static
 * currentObstacleColor for other code to read.
 */
using UnityEngine;
using System.Collections;

public class ColorChange : MonoBehaviour 
{
	public static Color currentObstacleColor;
	public	Material currentColorA, currentColorB, currentColorC, currentColorD;
	public	Color[] colorAs, colorBs, colorCs, colorDs;
	
	private	Color	targetColorA,
					targetColorB, 
					targetColorC,
					targetColorD;
	private int colorsToUseIter = 0;
	private	int	currentColorIter = 0;
	
	void Start () 
	{
		StopAllCoroutines();
		currentColorIter = 0;
		
		currentColorA.color = Color.black;
		currentColorB.color = Color.black;
		currentColorC.color = Color.black;
		currentColorD.color = Color.black;
		
		currentObstacleColor= currentColorC.color;

		targetColorA = Color.black;
		targetColorB = new Color(0.043f, 0.043f, 0.043f, 1.0f);
		targetColorC = Color.blue;
		targetColorD = Color.black;
		
		StartCoroutine(ChangeTargetColor());
	}
	
	void Update ()
	{
		float dt = Time.smoothDeltaTime;
		float currentCAlpha = currentColorC.color.a;
		// Lerp with t = smoothDeltaTime closes that fraction of the remaining gap per frame, an
		// easing rather than a fixed-length blend; at 60 fps about 1.7% of the gap is covered each
		// frame. C's alpha is restored so the blend never changes its transparency.
		Color newObstacleColor = Color.Lerp(currentColorC.color, targetColorC, dt);
		newObstacleColor = new Color(newObstacleColor.r, newObstacleColor.g, newObstacleColor.b, currentCAlpha);
		currentObstacleColor = newObstacleColor;

		currentColorA.color = Color.Lerp(currentColorA.color, targetColorA, dt);
		currentColorB.color = Color.Lerp(currentColorB.color, targetColorB, dt);
		currentColorC.color = newObstacleColor;
		currentColorD.color = Color.Lerp(currentColorD.color, targetColorD, dt);
	}

	/// <summary>
	/// One counter indexes every palette modulo its own length, so palettes of different sizes wrap
	/// independently; with 3 A colors and 2 B colors, step 4 picks A[1] and B[0]. An empty palette
	/// leaves its target unchanged.
	/// </summary>
	IEnumerator ChangeTargetColor()
	{
		while (true) 
		{
			if (colorAs.Length > 0) 
			{
				targetColorA = colorAs[currentColorIter % colorAs.Length];
			}
			if (colorBs.Length > 0) 
			{
				targetColorB= colorBs[currentColorIter % colorBs.Length];
			}
			if (colorCs.Length > 0) 
			{
				targetColorC = colorCs[currentColorIter % colorCs.Length];
			}
			if (colorDs.Length > 0) 
			{
				targetColorD= colorDs[currentColorIter % colorDs.Length];
			}
			currentColorIter++;
			
			yield return new WaitForSeconds(LevelProperties.colorChangeSeconds);
		}

	}

}
