/*
 * Builds the scrolling game background. ShowBg replaces any existing children with an instance of
 * the "Game/BackGround" prefab for the given ID, falling back to BackGround0. It then starts a
 * BgLoopMove on each of three layers, each with its own speed and gap. Start shows the background
 * for DataStorage.RoomInIslandID - 1.
 */
using UnityEngine;

public class BGControl : MonoBehaviour
{
    public static BGControl instance = null;

    #region PublicVar

    #endregion
    #region PrivateVar
    private int defultBGID;
    private int currentBGID;


    //背景层数量
    private int m_nLayerCount = 3;
    //背景速率
    private float[] m_fLayerSpeed = new float[] { 0.6f, 1.2f, 1.8f };
    //相邻背景间距
    private float[] m_fIntervalDis = new float[] { -0.3f, -0.3f, 100.0f };
    #endregion


    void Awake()
    {
        instance = this;
        currentBGID = defultBGID;
    }

    void Start()
    {
        ShowBg(DataStorage.RoomInIslandID - 1);
    }

    public void ShowBg(int nBgID)
    {
        // A child already named for this ID means that background is showing, so nothing is
        // rebuilt.
        if (transform.FindChild("BackGround" + nBgID))
            return;

        //先删除子节点
        foreach (Transform child in transform)
        {
            if (child.gameObject)
                Destroy(child.gameObject);
        }

        GameObject goBG = AssetsLoadCtr.GetPrefab("Game/BackGround" + nBgID);
        if (goBG == null)
            goBG = AssetsLoadCtr.GetPrefab("Game/BackGround0");

        if (goBG)
        {
            GameObject goBg = GameObject.Instantiate(goBG);
            // Copying the prefab's name drops the "(Clone)" suffix Instantiate adds, so the
            // FindChild check above can match on a later call.
            goBg.name = goBG.name;
            goBg.transform.SetParent(transform);
            goBg.transform.localScale = Vector3.one;
            goBg.transform.localPosition = Vector3.zero;
            goBg.SetActive(true);

            // Layer i gets m_fLayerSpeed[i] and m_fIntervalDis[i]. The prefab needs children
            // BgLayer1 to BgLayer3, because tChild is used without a null check.
            for (int count = 0; count < m_nLayerCount; count++)
            {
                Transform tChild = goBg.transform.FindChild("BgLayer" + (count + 1));
                BgLoopMove bgloopmove = Util.AddAnyComponent<BgLoopMove>(tChild.gameObject);
                bgloopmove.StartMove(m_fLayerSpeed[count], m_fIntervalDis[count]);
            }
        }
    }
}
