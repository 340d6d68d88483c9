/*
 * Scrolls parallax background layers leftward and snaps each back to its origin once it has moved
 * one sprite width. layers, srs and layerSpds are parallel arrays with matching indexes. The last
 * layer moves on every unpaused frame. The first three layers move only while Advance(true) is in
 * effect.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour
{
	public GameObject[] layers;
	public SpriteRenderer[] srs;
    public float[] layerSpds;
    
	float[] layerOffsets;
	
	bool isAdvance;
	
	void Start ()
	{
		layerOffsets = new float[layers.Length];
		for(int i = 0; i < layerOffsets.Length; i++)
			layerOffsets[i] = 0.0f;

		isAdvance = false;
	}

	public void Reset ()
	{
		Theme[] themes = this.GetComponentsInChildren<Theme>();
		for(int i = 0; i < themes.Length; i++)
		{
			themes[i].ResetTheme();
		}
	}

	void Update ()
    {
		if(CH.Game.isPaused)
			return;

		// This loop makes a single pass, for the last index only.
		for(int i = layerOffsets.Length - 1; i >= (layerOffsets.Length - 1); i--)
		{
			if(layers[i].activeInHierarchy)
			{
				// Wrap check example: with a width of 10 and a speed of 0.5, the layer steps left
				// 19 times and resets to zero on the twentieth frame.
				if(layerOffsets[i] + layerSpds[i] >= srs[i].bounds.size.x)
				{
					layers[i].transform.localPosition = Vector3.zero;
					layerOffsets[i] = 0.0f;
				}
				else
				{
					layers[i].transform.localPosition -= new Vector3(layerSpds[i], 0.0f, 0.0f);
					layerOffsets[i] += layerSpds[i];
				}
			}
		}

		if(isAdvance)
		{
			// Every parallel array needs at least three entries here.
			for(int i = 0; i < 3; i++)
			{
				if(layers[i].activeInHierarchy)
				{
					if(layerOffsets[i] + layerSpds[i] >= srs[i].bounds.size.x)
					{
						layers[i].transform.localPosition = Vector3.zero;
						layerOffsets[i] = 0.0f;
					}
					else
					{
						layers[i].transform.localPosition -= new Vector3(layerSpds[i], 0.0f, 0.0f);
						layerOffsets[i] += layerSpds[i];
					}
				}
			}
		}
	}
	
	public void Advance (bool adv)
	{
		isAdvance = adv;
	}
}
