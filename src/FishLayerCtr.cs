/*
 * Builds a fixed set of depth layers once and hands them out to spawning fish. CheckInit runs
 * lazily from every getter except GetNowFishLayer and GetLayerList. It creates s_iMaxFishLayer
 * layers 300 units apart, each 100 deep, each with linear scale terms K and B and a camera
 * position from CameraControl. Fish then get layers by a descending round-robin, by a per-group
 * memory or by explicit index. These paths share static counters, so a call on one path changes
 * where the others resume.
 */
using System;
using Torbedex.Util;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 鱼的分层控制器
/// 目的：处理不同距离鱼体大小一致，不会因鱼体大小影响视觉。
/// </summary>
public class FishLayerCtr {
    private const string TAG = "FishLayerCtr-> ";


    /// <summary>
    /// CloneFishCtr reads these fields; the divisor for a copy's position is fScaleRateK * (z -
    /// fStartZ) + fScaleRateB.
    /// </summary>
    public struct StFishLayer
    {
        public int nLayerID; //层级ID
        public float fZWidth; //本层Z宽度
        public float fStartZ; //起始Z位置
        public float fEndZ; //结束Z位置
        public float fStartScale; //该层起始缩放值
        public float fEndScale; //该层结束缩放值
        public float fScaleRateK; //该层缩放值比例K
        public float fScaleRateB; //该层缩放值比例B
        public Vector3 v3CameraPos; //相机坐标
    }

    public const float c_fFirstLayerStartZ = 300; //第一层起始位置
    public const float c_fFirstLayerEndZ = 400; //第一层终止位置
    public const float c_fFirstLayerZWidth = 100; //第一层Z宽度
    public const float c_fNextLayerZRate = 0.2f; //第二层Z开始起始位置倍数
    public const float c_fLayerZDelta = 300; //每层间间距

    private static int s_iMaxFishLayer = 3; //最多层级
    /// <summary>
    /// Starts at the maximum, so the first GetNextFishLayer call returns layer 2, then 1, then 3,
    /// and so on.
    /// </summary>
    private static int s_iNowFishLayer = 3; //当前层级
    private static int s_iNowGroupFishLayer = 3; //队列模式的当前层级
    private static int s_iRowFishLayer = 1; //按某层
    
    private static List<StFishLayer> s_liFishLayer = new List<StFishLayer>();
    private static bool s_bInited = false;
    public static float s_fLayerScaleK = 1; //摄像机缩放量

    /// <summary>
    /// Entries are only ever added in this code, so a group id keeps its first layer.
    /// </summary>
    private static Dictionary<ushort, int> s_dtyGroupToLayer = new Dictionary<ushort, int>(); //记录组ID对应的层级


    private static int s_iFishNewLayer = 0;

    public static List<StFishLayer> GetLayerList()
    {
        return s_liFishLayer;
    }

    /// <summary>
    /// 判断是否初始化
    /// </summary>
    public static void CheckInit()
    {
        if (s_bInited)
        {
            return;
        }
        s_bInited = true;
        StFishLayer stPrev = new StFishLayer();
        for (int i = 0; i < s_iMaxFishLayer; i++)
        {
            StFishLayer stTemp = new StFishLayer();
            stTemp.nLayerID = i + 1;
            //鱼起始位置Z(300,600,900)
            stTemp.fStartZ = c_fFirstLayerStartZ + i * c_fLayerZDelta;
            stTemp.fEndZ = c_fFirstLayerEndZ + i * c_fLayerZDelta;
            stTemp.fStartScale = 1;
            stTemp.fEndScale = s_fLayerScaleK;
            // Needs CameraControl.instance to exist at the first CheckInit call.
            stTemp.v3CameraPos = CameraControl.instance.GetCameraPosZ(i); //本层相机坐标

            stTemp.fZWidth = stTemp.fEndZ - stTemp.fStartZ;
            // This is the distance before fStartZ at which the linear scale would reach zero. With
            // fEndScale 2 and width 100 it is 100, so K is 0.01, and K*(z - fStartZ) + B runs from
            // 1 at fStartZ to 2 at fEndZ. With s_fLayerScaleK at its initial 1, the float division
            // gives infinity, K becomes 0 and the factor stays 1.
            float fTtrueStartZ = stTemp.fStartScale * stTemp.fZWidth / (stTemp.fEndScale - stTemp.fStartScale);
            stTemp.fScaleRateK = stTemp.fStartScale / fTtrueStartZ;
            stTemp.fScaleRateB = stTemp.fStartScale;
            s_liFishLayer.Add(stTemp);
            stPrev = stTemp;
        }
    }

    /// <summary>
    /// 获取下一个组队队列鱼的层级
    /// </summary>
    /// <returns></returns>
    public static StFishLayer GetNextGroupFishLayer(int nFishType, ushort uGroupID)
    {
        CheckInit();
        // A known group reuses its stored layer. A new group takes the next value of the separate
        // group cycle (2, 1, 3, ...) and records it.
        if (s_dtyGroupToLayer.ContainsKey(uGroupID))
        {
            s_iNowGroupFishLayer = s_dtyGroupToLayer[uGroupID];
        }
        else
        {
            s_iNowGroupFishLayer--;
            if (s_iNowGroupFishLayer < 1)
            {
                s_iNowGroupFishLayer = s_iMaxFishLayer;
            }
            s_dtyGroupToLayer.Add(uGroupID, s_iNowGroupFishLayer);
        }

        if (s_liFishLayer.Count >= s_iNowGroupFishLayer)
        {
            return s_liFishLayer[s_iNowGroupFishLayer - 1];
        }
        else
        {
            throw new System.Exception("FishLayerError:" + s_iNowGroupFishLayer);
        }
    }

    /// <summary>
    /// 获取下一个鱼的层级
    /// </summary>
    /// <param name="nFishType">鱼类型</param>
    /// <returns>目标层级</returns>
    public static StFishLayer GetNextFishLayer(int nFishType)
    {
        CheckInit();
        s_iNowFishLayer--;
        if (s_iNowFishLayer < 1)
        {
            s_iNowFishLayer = s_iMaxFishLayer;
        }

        if (s_liFishLayer.Count >= s_iNowFishLayer)
        {
            return s_liFishLayer[s_iNowFishLayer - 1];
        }
        else
        {
            throw new System.Exception("FishLayerError:" + s_iNowFishLayer);
        }

    }

    /// <summary>
    /// 获得当前层级(下一个层级)
    /// </summary>
    /// <returns></returns>
    public static int GetNowFishLayer()
    {
        // Returns the last layer number set by the cycle or the row getters, without initialising.
        return s_iNowFishLayer;
    }


    public static int GetRowFishLayer()
    {
        CheckInit();
        
        s_iNowFishLayer = s_iRowFishLayer;
        return s_iNowFishLayer;
    }

    /// <summary>
    /// 根据层级获取映射
    /// </summary>
    /// <param name="nLayer"></param>
    /// <returns></returns>
    public static StFishLayer GetRowFishLayer(int nLayer)
    {
        CheckInit();
        // Out-of-range layers fall back to 1: with 3 layers, both 0 and 5 give layer 1. The shared
        // current layer is overwritten either way.
        s_iNowFishLayer = nLayer > 0 && nLayer <= s_liFishLayer.Count ? nLayer : 1;
        if (s_liFishLayer.Count >= s_iNowFishLayer)
        {
            return s_liFishLayer[s_iNowFishLayer - 1];
        }
        else
        {
            throw new System.Exception("FishLayerError:" + s_iNowFishLayer);
        }
    }

    /// <summary>
    /// 获取最远的层级
    /// </summary>
    /// <returns></returns>
    public static StFishLayer GetLastFishLayer()
    {
        CheckInit();
        // The last entry is the deepest layer; with three layers it starts at Z 900.
        if ( s_liFishLayer.Count > 0)
        {
            return s_liFishLayer[s_liFishLayer.Count - 1];
        }
        else
        {
            throw new System.Exception("FishLayerError:" + s_iNowFishLayer);
        }
    }
}
