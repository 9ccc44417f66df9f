/*
 * Sets the text mesh once at start, to DescriptionText wrapped by Constants.ResolveTextSize at
 * CharacterPerLine.
 */
using UnityEngine;

public class Sniper3DTutorialDialog : MonoBehaviour {

	public string DescriptionText;
	public int CharacterPerLine;
	public TextMesh DescriptionTextMesh;

	void Start () {
		DescriptionTextMesh.text = Constants.ResolveTextSize(DescriptionText,CharacterPerLine);
	}
	
	void Update() {
	
	}
}
