/*
 * Shows a credits screen: a background with one of nine lines, advancing every 4 seconds while a
 * clip plays, then quits once the last line has shown for 8 seconds.
 */
using UnityEngine;

public class clear : MonoBehaviour {

	public	GUIStyle	moji;
	public	float		time;
	public	Texture		BG;
	public	AudioClip	sound;
	public	string[]	text;
	public	int			cnt;

	// Use this for initialization
	void Start () {
		text = new string[9];
		text[0] = "企画　：　Renvavo";
		text[1] = "3DCG : Renvavo";
		text[2] = "グラフィック : Renvavo";
		text[3] = "JavaScript : Renvavo";
		text[4] = "録音＆編集 : Renvavo";
		text[5] = "効果音　提供　：　On-Jin～音人～　http://www.on-jin.com";
		text[6] = "音楽　提供 : MusMus  http://www.musmus.main.jp";
		text[7] = "copyright(c)2014 Sample Works inc.All RightsReserved. ";
		text[8] = "THE END";

		cnt = 0;
		time = 0;

		gameObject.audio.clip = sound;
		gameObject.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time >= 4){
			// At cnt 8 time is no longer reset, so it keeps counting until the quit check below
			// passes.
			if(cnt < 8){
				cnt++;
				time = 0;
			}
			if(time >= 8){
				Application.Quit();
			}
		}
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,1024,768), BG);
		GUI.Label(new Rect(300,680,500,40),text[cnt], moji);
	}
}
