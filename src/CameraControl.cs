/*
 * Holds the fish cameras and, in Awake, derives shared projection values from the first one. It
 * also shakes the camera parent with a fading circular motion. GetCameraPosZ returns a camera's
 * world position by index.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public static CameraControl instance;
    const string TAG = "CameraControl-> ";

    #region PublicVar
    public GameObject m_goCameraFather;
    public Camera[] m_cameraFish;
    #endregion

    #region PrivateVar

    bool isShaking = false;
    #endregion

    public float m_fStrength = 90f;
    public int vibrato = 10;
    public float randomness = 90f;

    void Awake()
    {
        instance = gameObject.GetComponent<CameraControl>();

        CalCameraRandTan();
    }

    /// <summary>
    /// 后台会把炮口id ，传给前台，当前台收到某个炮的数据包时检查，如果找自己发出的子弹，直接拿，如果是别人的则生成
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public Vector3 GetCameraPosZ(int nID)
    {
        // Returns the whole position, not only z; an index outside the array throws
        // IndexOutOfRangeException.
        if (nID >= 0 && nID < m_cameraFish.Length)
        {
            return m_cameraFish[nID].transform.position;
        }
        else
        {
            throw new System.IndexOutOfRangeException("Camera count is only " + m_cameraFish.Length + ",and id is " + nID);
        }
    }

    #region 子弹网碰撞左右屏幕


    private void CalCameraRandTan()//计算Camera随机边界
    {
        // A vertical field of view of 30 gives a 15-degree half angle, and the tangent of that
        // angle is what gets stored.
        m_cameraFish[0].fieldOfView = 30;
        Constant.s_fCameraFishTan = Mathf.Tan(Mathf.PI / 12);// 15度弧度需要查表，直接给出

        Vector3 v3Camera1 = m_cameraFish[0].transform.position;
        // Example: a camera at z = -100 gives |-500 / -400| = 1.25, and s_fCloneScaleK becomes 1 -
        // 1/1.25 = 0.2. Both values are set before FishLayerCtr.CheckInit runs.
        FishLayerCtr.s_fLayerScaleK = Mathf.Abs(((v3Camera1.z - 400) / (v3Camera1.z - 300)));
        Constant.s_fCloneScaleK = 1f - 1f / FishLayerCtr.s_fLayerScaleK;
        FishLayerCtr.CheckInit();
    }

    #endregion

    public void ShakeCamera1()
    {
        // While a shake is in progress, new requests are ignored until it ends.
        if (!isShaking)
            StartCoroutine(ShakeGameObject(m_goCameraFather,
                                            2f, //fShakeStrength
                                            28, //rate
                                            1f          //shakeTime
                                            ));
    }

    public void ShakeCamera2()
    {
        if (!isShaking)
            StartCoroutine(ShakeGameObject(m_goCameraFather,
                                            3f, //fShakeStrength
                                            56, //rate
                                            1.5f        //shakeTime
                                            ));
    }

    System.Collections.IEnumerator ShakeGameObject(GameObject obj,
                                                    float shakeStrength = 0.2f,
                                                    float rate = 14,
                                                    float shakeTime = 0.4f)
    {
        isShaking = true;
        float t = 0.0f;
        float speed = 1.0f / shakeTime;
        Vector3 orgPosition = obj.transform.position;
        // t runs from 0 to 1 over shakeTime. The offset circles at rate radians per unit of t, and
        // its radius falls linearly from shakeStrength to 0. ShakeCamera1 makes about 4.5 turns
        // (28 / 2π), starting at a 2-unit radius.
        while (t < 1.0f)
        {
            t += Time.deltaTime * speed;
            obj.transform.position =
                orgPosition + new Vector3(Mathf.Cos(rate * t), Mathf.Sin(rate * t), 0) * Mathf.Lerp(shakeStrength, 0.0f, t);

            // Yielding a float value just waits one frame.
            yield return Time.deltaTime;
        }
        // Snaps back to the exact starting position so no offset is left over.
        obj.transform.position = orgPosition;
        isShaking = false;
    }
}
