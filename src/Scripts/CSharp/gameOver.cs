/*
 * Shows an animated game-over banner that steps through quarter-height strips of its texture every
 * 0.08 s, holds for five seconds, then fades the audio over five more seconds and loads the title
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class gameOver : MonoBehaviour
{
	private int mode;

	private float TIME;

	private float time;

	private float TexCoordPos;

	public Texture gameOverTex;

	public int SH;

	public int SW;

	public virtual void Start()
	{
		TexCoordPos = 0;
		mode = 0;
		SH = Screen.height;
		SW = Screen.width;
	}

	public virtual void Update()
	{
		time += Time.deltaTime;
		TIME += Time.deltaTime;
		if (time >= 0.08f)
		{
			time = 0;
			TexCoordPos += 0.25f;
			// Wrapping at 0.75 means only offsets 0, 0.25 and 0.5 are shown.
			if (TexCoordPos >= 0.75f)
			{
				TexCoordPos = 0;
			}
		}
		if (mode == 0)
		{
			if (TIME >= 5)
			{
				mode = 1;
				TIME = 0;
			}
		}
		if (mode == 1)
		{
			gameObject.audio.volume -= Time.deltaTime / 5;
			if (TIME >= 5)
			{
				Application.LoadLevel("title");
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTextureWithTexCoords(new Rect(SW / 2 - SW * 0.2f, SH * 0.6f, SW * 0.4f, SW * 0.2f), gameOverTex, new Rect(0, TexCoordPos, 1, 0.25f));
	}
}
