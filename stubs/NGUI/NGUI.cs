// Small replacement for the NGUI UI kit: the widgets and calls that the game's scripts use. Drawing
// is the host's: it prints the texts of the labels on screen.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1, 1, 1, 1);
}

public class UIInput : MonoBehaviour
{
    string mValue = "";
    public UILabel label;
    public bool hideInput;
    public bool isSelected;

    /// <summary>What the player typed; the label shows it.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (label != null) label.text = value;
        }
    }
}

public class TweenColor : MonoBehaviour
{
    public Color from = new Color(1, 1, 1, 1);
    public Color to = new Color(1, 1, 1, 1);
}

public static class NGUITools
{
    /// <summary>There is no audio device: the clip is not played.</summary>
    public static void PlaySound(AudioClip clip) { }
}
