/*
 * Shows a message popup whose text and buttons come from row idx of TableMgr.text_message, and
 * runs an action for some rows when it closes. SetPopup must be called first: it stores idx, loads
 * the message table if it is still null, picks the buttons from the row's RType, then writes the
 * text. Every close path (Escape in LateUpdate or any of the four button handlers) calls SetMsg,
 * destroys the popup object and resets the shared WaitPopup.state to None. Only the two OK
 * handlers set isYesNo to true before SetMsg reads it.
 */
using UnityEngine;
using AssemblyCSharp;

public class Popup : MonoBehaviour
{
    /// <summary>
    /// Values run 0 to 99 in declaration order, so casting idx gives the matching name, e.g. 18
    /// becomes IDX_018; SetMsg switches on these.
    /// </summary>
    public enum IDX
    {
        IDX_000,
        IDX_001,
        IDX_002,
        IDX_003,
        IDX_004,
        IDX_005,
        IDX_006,
        IDX_007,
        IDX_008,
        IDX_009,
        IDX_010,
        IDX_011,
        IDX_012,
        IDX_013,
        IDX_014,
        IDX_015,
        IDX_016,
        IDX_017,
        IDX_018,
        IDX_019,
        IDX_020,
        IDX_021,
        IDX_022,
        IDX_023,
        IDX_024,
        IDX_025,
        IDX_026,
        IDX_027,
        IDX_028,
        IDX_029,
        IDX_030,
        IDX_031,
        IDX_032,
        IDX_033,
        IDX_034,
        IDX_035,
        IDX_036,
        IDX_037,
        IDX_038,
        IDX_039,
        IDX_040,
        IDX_041,
        IDX_042,
        IDX_043,
        IDX_044,
        IDX_045,
        IDX_046,
        IDX_047,
        IDX_048,
        IDX_049,
        IDX_050,
        IDX_051,
        IDX_052,
        IDX_053,
        IDX_054,
        IDX_055,
        IDX_056,
        IDX_057,
        IDX_058,
        IDX_059,
        IDX_060,
        IDX_061,
        IDX_062,
        IDX_063,
        IDX_064,
        IDX_065,
        IDX_066,
        IDX_067,
        IDX_068,
        IDX_069,
        IDX_070,
        IDX_071,
        IDX_072,
        IDX_073,
        IDX_074,
        IDX_075,
        IDX_076,
        IDX_077,
        IDX_078,
        IDX_079,
        IDX_080,
        IDX_081,
        IDX_082,
        IDX_083,
        IDX_084,
        IDX_085,
        IDX_086,
        IDX_087,
        IDX_088,
        IDX_089,
        IDX_090,
        IDX_091,
        IDX_092,
        IDX_093,
        IDX_094,
        IDX_095,
        IDX_096,
        IDX_097,
        IDX_098,
        IDX_099
    }
    /// <summary>
    /// Row of TableMgr.text_message, set by SetPopup and read again by SetText and SetMsg when the
    /// popup closes.
    /// </summary>
    public int idx;
    public GameObject button_ok;
    public GameObject button_ok_cancel;
    public GameObject button_x;
    public UILabel name;
    public UILabel text;
    /// <summary>
    /// Starts false and nothing here sets it back to false, so the cancel, X and Escape paths see
    /// false unless an OK handler already ran.
    /// </summary>
    public bool isYesNo;

    public void SetPopup(int idx)
    {
        this.idx = idx;
        name.enabled = false;
        text.enabled = true;

        // The table is loaded on demand so the indexing below has data even when nothing has
        // loaded it yet.
        if (TableMgr.text_message == null)
            TableMgr.LoadTexMessage(Resources.Load(TableMgr.PATH_TEXT_MESSAGE) as TextAsset);

        if (Debug.isDebugBuild)
        {
            Debug.Log(idx);
            Debug.Log(TableMgr.text_message[idx]);
        }
        // RType 0 hides every button, 1 shows only button_ok, and 2 shows only button_ok_cancel.
        // Any other value leaves the buttons as the prefab had them. button_x is never turned on
        // here.
        if (TableMgr.text_message[idx].RType == 0)
        {
            button_ok.SetActive(false);
            button_ok_cancel.SetActive(false);
            button_x.SetActive(false);
        }
        else if (TableMgr.text_message[idx].RType == 1)
        {
            button_ok.SetActive(true);
            button_ok_cancel.SetActive(false);
            button_x.SetActive(false);
        }
        else if (TableMgr.text_message[idx].RType == 2)
        {
            button_ok.SetActive(false);
            button_ok_cancel.SetActive(true);
            button_x.SetActive(false);
        }

        SetText();
    }
    void SetText()
    {
        text.text = TableMgr.Text_MessageGetText(idx);
    }
    public void SetText(string s)
    {
        text.text = s;
    }
    /// <summary>
    /// With isYesNo true, rows 17 and 19 quit the application and rows 18 and 21 open
    /// Constant.Instance.playGoogleURL. With isYesNo false, row 18 quits and rows 17, 19 and 21 do
    /// nothing. Row 22 quits in either case. Row 16 and every other row do nothing.
    /// </summary>
    void SetMsg()
    { 
        switch ((IDX)idx)
        {
            case IDX.IDX_016:
                break;
            case IDX.IDX_017:
            case IDX.IDX_019:
                if (isYesNo)
                {
                    Application.Quit();
                }
                else
                {
                }
                break;
            case IDX.IDX_018:
                if (isYesNo)
                {
                    Application.OpenURL(Constant.Instance.playGoogleURL);
                }
                else
                {
                    Application.Quit();
                }

                break;
            case IDX.IDX_021:
                if (isYesNo)
                {
                    Application.OpenURL(Constant.Instance.playGoogleURL);
                }
                else
                {
                }
                break;
            case IDX.IDX_022:
                Application.Quit();

                break;
            default:
                break;
        }
    }

	void LateUpdate () 
    {
        // Escape closes the popup on the isYesNo-false path of SetMsg. While WaitPopup.state is
        // DateOut, Escape is ignored and the popup stays.
        if (Input.GetKeyUp(KeyCode.Escape) && WaitPopup.state != WaitPopup.STATE.DateOut)
        {
            SetMsg();
            DestroyObject(gameObject);
            WaitPopup.state = WaitPopup.STATE.None;
        }
	}
    public void PopupOK()
    {
        isYesNo = true;
        SetMsg();
        DestroyObject(gameObject);
        WaitPopup.state = WaitPopup.STATE.None;
    }
    public void PopupSelectOK()
    {
        isYesNo = true;
        SetMsg();
        DestroyObject(gameObject);
        WaitPopup.state = WaitPopup.STATE.None;
    }
    public void PopupSelectNO()
    {

        SetMsg();
        DestroyObject(gameObject);
        WaitPopup.state = WaitPopup.STATE.None;
    }
    /// <summary>
    /// Same steps as PopupSelectNO, so the X button and the cancel button lead to the same action.
    /// </summary>
    public void PopupX()
    {
        SetMsg();
        DestroyObject(gameObject);
        WaitPopup.state = WaitPopup.STATE.None;

    }
	
}
