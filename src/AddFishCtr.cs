/*
 * Builds one combined fish by putting copies of other fish models on the anchors PointAdd0..4
 * under this object's FishBody. SetAddObj first removes earlier copies and then fills anchors by
 * layout: the main type on PointAdd0..3, or the main on PointAdd0 with two to four children from
 * PointAdd1 on. Each copy is recorded in m_liAddObj, so the next call or OnDestroy removes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组合鱼：在鱼身的挂点 PointAdd0..4 上挂主鱼和子鱼的模型（PointAdd0 放主鱼）
/// </summary>
public class AddFishCtr : MonoBehaviour
{
    public enum EmFishType
    {
        SameFourFish,   //四条同样的鱼
        OneAndTwo,      //一带二
        OneAndThree,    //一带三
        OneAndFour,     //一带四
    }

    private List<GameObject> m_liAddObj = new List<GameObject>();

    public void SetAddObj(EmFishType emFishType, int nMainType, int nChildType)
    {
        DestroyAddObj();
        // FishBody must exist here, because AddObj calls FindChild on it without checking for
        // null.
        Transform trFishBody = transform.FindChild("FishBody");
        int nChildCount = 0;
        switch (emFishType)
        {
            case EmFishType.SameFourFish:
                for (int i = 0; i < 4; i++)
                {
                    AddObj(trFishBody, i, nMainType);
                }
                // Returning here keeps the main-plus-children placement below from also running.
                return;
            case EmFishType.OneAndTwo:
                nChildCount = 2;
                break;
            case EmFishType.OneAndThree:
                nChildCount = 3;
                break;
            case EmFishType.OneAndFour:
                nChildCount = 4;
                break;
        }
        AddObj(trFishBody, 0, nMainType);
        // Example: OneAndThree with main 5 and child 2 puts Fish5 on PointAdd0 and Fish2 on
        // PointAdd1..3. An enum value outside the list leaves nChildCount at 0, so only the main
        // is placed.
        for (int i = 1; i <= nChildCount; i++)
        {
            AddObj(trFishBody, i, nChildType);
        }
    }

    /// <summary>
    /// 复制该类鱼模型的 FishBody（只要外观，不带碰撞和标签）挂到挂点上
    /// </summary>
    private void AddObj(Transform trFishBody, int nIndex, int nFishType)
    {
        // A missing anchor or model logs an error and skips only that copy; the other anchors are
        // still filled.
        Transform trPoint = trFishBody.FindChild("PointAdd" + nIndex);
        Transform trModel = AssetsLoadCtr.GetPrefab("Game/Fishs").transform.FindChild("Fish" + nFishType);
        if (!trPoint || !trModel)
        {
            Debug.LogError("Error AddFish Not Found!!! objname:" + gameObject.name + ",type:" + nFishType);
            return;
        }
        Transform trBody = trModel.FindChild("FishBody");
        GameObject goAdd = Instantiate(trBody ? trBody.gameObject : trModel.gameObject);
        // Zero local position and rotation with unit scale make the copy sit on its anchor and
        // follow it.
        goAdd.transform.SetParent(trPoint);
        goAdd.transform.localPosition = Vector3.zero;
        goAdd.transform.localEulerAngles = Vector3.zero;
        goAdd.transform.localScale = Vector3.one;
        goAdd.SetActive(true);
        m_liAddObj.Add(goAdd);
    }

    private void DestroyAddObj()
    {
        foreach (GameObject goAdd in m_liAddObj)
        {
            // Unity's bool test is false for copies that are already destroyed, for example
            // together with their parent.
            if (goAdd)
            {
                Destroy(goAdd);
            }
        }
        m_liAddObj.Clear();
    }

    private void OnDestroy()
    {
        DestroyAddObj();
    }
}
