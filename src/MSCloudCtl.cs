/*
 * Tints every child renderer's _TintColor with the main menu or store color, and registers itself
 * in TagMgr.
 */
using UnityEngine;
using AssemblyCSharp;

public class MSCloudCtl : MonoBehaviour {

    Renderer[] rend;

    public Color mainColor = new Color32(120, 120, 120, 90);
    public Color storeColor = new Color32(103, 88, 68, 52);

	void Start ()
    {
        TagMgr.MSCloudCtl = this;
	}
	
	public void SetCloudColor( bool isMainMenu )
    {
        // Renderers are found on the first call and reused after that.
        if (rend == null)
            rend = gameObject.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < rend.Length; i++)
            rend[i].material.SetColor("_TintColor", isMainMenu ? mainColor : storeColor );
	}
}
