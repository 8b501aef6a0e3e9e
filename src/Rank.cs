/*
 * Every frame writes UI text entries 37, 39, 40 and 41 from TableMgr into the title label and the
 * three rank labels.
 */
using UnityEngine;

public class Rank : MonoBehaviour {
    public UILabel RankLabel;
    public UILabel Rank1Lable;
    public UILabel Rank2Lable;
    public UILabel Rank3Lable;

    void LateUpdate()
    {
        RankLabel.text = TableMgr.Text_UIGetText(37);
        Rank1Lable.text = TableMgr.Text_UIGetText(39);
        Rank2Lable.text = TableMgr.Text_UIGetText(40);
        Rank3Lable.text = TableMgr.Text_UIGetText(41);
    }

}
