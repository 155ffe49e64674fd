/*
 * At start, reads the saved vehicle index and gives every material in mats that entry's color
 * and/or texture, so colors and textures need an entry at that index.
 */
using UnityEngine;

public class ChangeBusMaterial : MonoBehaviour {

	public bool useColor;
	public bool useTexture;
	public Color[] colors;
	public Texture[] textures;
	public Material[] mats;

	void Start () {
		int index = PlayerPrefs.GetInt (Constants.SELECTED_VEHICAL, 0);
		if (useColor) {
			changeColor(index);
		}
		if (useTexture) {
			changeTexture(index);
		}
	}

	public void changeColor(int index){
		for (int i=0; i<mats.Length; i++) {
			mats[i].color = colors[index];
		}
	}

	public void changeTexture(int index){
		for (int i=0; i<mats.Length; i++) {
			mats[i].mainTexture = textures[index];
		}
	}
}
