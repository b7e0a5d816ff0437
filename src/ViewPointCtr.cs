/*
 * Assigns the four player slots to chairs. SetViewPoint stores the choice in
 * Constant.s_bReverseView and either keeps the natural layout or turns it half round. That swaps
 * chairs 0 with 2 and 1 with 3, and renames each slot object to match its new chair.
 */
using UnityEngine;

/// <summary>
/// 视点操控器，用于决定玩家物体的显示方位
/// </summary>
public class ViewPointCtr : MonoBehaviour
{
    private const string TAG = "ViewPointCtr->";
    public static ViewPointCtr instance = null;    
    public Transform players;                       // 玩家
    RectTransform player0RectTrans;
    RectTransform player1RectTrans;
    RectTransform player2RectTrans;
    RectTransform player3RectTrans;

    void Awake()
    {
        instance = this;

        // References are cached here because SetViewPoint renames the children, after which a name
        // no longer identifies the slot; all four children must exist under players.
        player0RectTrans = players.FindChild("Player0").GetComponent<RectTransform>();
        player1RectTrans = players.FindChild("Player1").GetComponent<RectTransform>();
        player2RectTrans = players.FindChild("Player2").GetComponent<RectTransform>();
        player3RectTrans = players.FindChild("Player3").GetComponent<RectTransform>();
    }

    void Start()
    {

    }

    public void SetViewPoint(bool flag)
    {
        Constant.s_bReverseView = flag;
        if (!flag)
        {
            // 正常视点方位设置
            player0RectTrans.gameObject.name = "Player0";
            player1RectTrans.gameObject.name = "Player1";
            player2RectTrans.gameObject.name = "Player2";
            player3RectTrans.gameObject.name = "Player3";

            player0RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair0;
            player1RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair1;
            player2RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair2;
            player3RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair3;
        }
        else
        {
            // 逆视点方位设置
            player0RectTrans.gameObject.name = "Player2";
            player1RectTrans.gameObject.name = "Player3";
            player2RectTrans.gameObject.name = "Player0";
            player3RectTrans.gameObject.name = "Player1";

            // For example, the slot found as Player0 in Awake now holds Chair2 under the name
            // Player2; calling again with false restores both names and chairs.
            player0RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair2;
            player1RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair3;
            player2RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair0;
            player3RectTrans.GetComponent<PlayerCtr>().ChairId = KEYS.ChairID.Chair1;
        }
    }
}
