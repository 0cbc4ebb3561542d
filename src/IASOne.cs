/*
 * Holds one ad entry's id, store links, images and three text lines; showString joins them with "
 * - " separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class IASOne
{
	public string ID;
	public string LinkAndroid;
	public string LinkIos;
	public string ImagePub;
	public string ImageIcon;
	public string txt1;
	public string txt2;
	public string txt3;

	public string showString(){
		return ID+" - "+LinkAndroid+" - "+LinkIos+" - "+ImagePub+" - "+ImageIcon
			+" - "+txt1+" - "+txt2+" - "+txt3;
	}
}
