/**   
 * @file     FishMove.cs
 * @brief    鱼移动
 * @date     2015/03/07
 */

using System;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;

/// <summary>
/// 鱼移动
/// </summary>
public class FishMove : MonoBehaviour
{
	/// <summary>
	/// 鱼路径偏移
	/// </summary>
	private Vector3 m_v3PathOffset = Vector3.zero;

	/// <summary>
	/// 鱼路径点速度基数
	/// </summary>
	private int m_iDefultSpeedRate = 1;

	/// <summary>
	/// 当前路径点索引
	/// </summary>
	private int m_iCurIndex;

	/// <summary>
	/// 当前移动计数
	/// </summary>
	private int m_iMove = -1;

	/// <summary>
	/// 移动路径点次数，路径点间位置变换帧数
	/// </summary>
	private int m_iPointDoMove = 2;

	/// <summary>
	/// 当前速度倍率
	/// </summary>
	private int m_iSpeedRate = 1;

	/// <summary>
	/// 是否在追踪路径定位
	/// </summary>
	private bool m_bLostDir = true;

	/// <summary>
	/// 路径点集
	/// </summary>
	private List<PathPointItem> m_liOriPoints;

	/// <summary>
	/// 路径点个数
	/// </summary>
	private int m_iPointsLength;

	/// <summary>
	/// 旧版动画
	/// </summary>
	private Animation m_aniOld;

	/// <summary>
	/// 新版动画
	/// </summary>
	private Animator m_aniNew;

	/// <summary>
	/// 鱼开始移动
	/// </summary>
	private bool m_bMoveStart = false;

	/// <summary>
	/// 移动延迟时间
	/// </summary>
	private float m_fDelayTime = 0.0f;

	/// <summary>
	/// 移动延迟开关
	/// </summary>
	private bool m_bMoveDelay = false;

	/// <summary>
	/// 延迟开始时间
	/// </summary>
	private float m_fDelayStartTime = 0.0f;

	/// <summary>
	/// 鱼是否有出现
	/// </summary>
	private bool m_bFishShowed = false;

	/// <summary>
	/// 鱼体
	/// </summary>
	private GameObject m_goFishBody;

	/// <summary>
	/// 当前鱼当前坐标
	/// </summary>
	private Vector3 m_v3CurPos = Vector3.zero;

	/// <summary>
	/// 一点位移用时
	/// </summary>
	private float m_fMoveTime = 0.0f;

	/// <summary>
	/// 当前效果:朝向
	/// </summary>
	private Tween m_twCurRotate = null;

	/// <summary>
	/// 当前效果:移动
	/// </summary>
	private Tween m_twCurMove = null;

	/// <summary>
	/// 当前移动点
	/// </summary>
	private Vector3 m_v3CurPoint = Vector3.zero;

	/// <summary>
	/// 下一移动点
	/// </summary>
	private Vector3 m_v3NextPoint = Vector3.one;

	/// <summary>
	/// 路径点开始移动回调
	/// </summary>
	private Action AcStartMoveCallBack;

	/// <summary>
	/// 路径移动结束回调
	/// </summary>
	private Action AcMoveDoneCallBack;

	/// <summary>
	/// 观察中效果:路径新点
	/// </summary>
	private Vector3 m_v3NewPoint;

	/// <summary>
	/// 观察中效果:旋转方向
	/// </summary>
	private Vector3 m_v3LookForward;

	/// <summary>
	/// 观察中效果:旋转出来的朝向
	/// </summary>
	private Quaternion m_quaLookAt;

	/// <summary>
	/// 冻结
	/// </summary>
	private bool m_bFrozen = false;

	/// <summary>
	/// 鱼所在层
	/// </summary>
	private FishLayerCtr.StFishLayer m_FishLayer;

	/// <summary>
	/// 鱼当前路径点移动时间
	/// </summary>
	private float m_fPointStartTime = 0.0f;

	/// <summary>
	/// 鱼ID
	/// </summary>
	private uint m_nFishID = 0;

	/// <summary>
	/// 鱼种类
	/// </summary>
	private uint m_nFishType = 0;

	/// <summary>
	/// 鱼是否锁定旋转
	/// </summary>
	private bool m_bLockRotation = false;

	/// <summary>
	/// Z轴透视点
	/// </summary>
	private Vector3 m_v3ZPix = Vector3.zero;

	/// <summary>
	/// 鱼锁定旋转方向
	/// </summary>
	private Vector3 m_v3LockRotation = Vector3.zero;

	/// <summary>
	/// 鱼本次移动已用时间比
	/// </summary>
	private float m_fDeltaPassTime;

	/// <summary>
	/// 鱼本此新位置
	/// </summary>
	private Vector3 m_v3NextUpdatePoint;

	/// <summary>
	/// 鱼本次移动开始旋转方向
	/// </summary>
	private Quaternion m_quaCurRotation;

	/// <summary>
	/// 鱼本次移动结束旋转方向
	/// </summary>
	private Quaternion m_quaNextRotation;

	/// <summary>
	/// Caches the FishBody child and its Animation and Animator only when m_goFishBody is still
	/// unset, so a pooled fish keeps them across OnDisable. It also resets the speed multiplier and
	/// sets m_fMoveTime to m_iPointDoMove fixed steps plus 2%: a 0.02 s fixed step gives 0.0408 s.
	/// </summary>
	private void Awake()
	{
		if (m_goFishBody == null)
		{
			// The prefab must have a direct child named FishBody; if it is missing, the
			// .gameObject access throws.
			m_goFishBody = transform.FindChild("FishBody").gameObject;

			m_aniOld = m_goFishBody.GetComponent<Animation>();
			m_aniNew = m_goFishBody.GetComponent<Animator>();
		}

		m_iSpeedRate = m_iDefultSpeedRate;
		m_fMoveTime = Time.fixedDeltaTime * m_iPointDoMove * 1.02f;
	}

	private void OnDisable()
	{
		Clear();
	}

	/// <summary>
	/// 数据更新,基于帧数,固定32fps
	/// </summary>
	private void Update()
	{
		// Runs every rendered frame to glide between the two points FixedUpdate chose.
		// m_fPointStartTime stays 0 until the first segment starts, so nothing moves before then.
		if (m_bMoveStart && m_fPointStartTime > 0.0f)
		{
			//鱼数据更新
			m_fDeltaPassTime = (Time.time - m_fPointStartTime) / (0.065f * m_iPointDoMove);
			// A segment lasts 0.065 s times m_iPointDoMove, which is 0.13 s. At 0.065 s the
			// fraction is 0.5, so the fish sits halfway between m_v3CurPoint and m_v3NextPoint.
			// Clamping holds it on the target when a frame arrives late.
			m_fDeltaPassTime = Mathf.Clamp01(m_fDeltaPassTime);

			m_v3NextUpdatePoint = m_fDeltaPassTime * (m_v3NextPoint - m_v3CurPoint) + m_v3CurPoint;
			// Once the target is reached, the early return skips rewriting the rotation and
			// position until FixedUpdate starts a new segment.
			if (transform.position == m_v3NextUpdatePoint)
			{
				return;
			}

			if (!m_bLockRotation)
			{
				// Rotation blends from the orientation held at segment start to this segment's
				// look direction, by the same fraction as the position.
				transform.rotation = Quaternion.Slerp(m_quaCurRotation, m_quaNextRotation, m_fDeltaPassTime);
			}

			transform.position = m_v3NextUpdatePoint;
		}
	}

	/// <summary>
	/// 鱼数据更新，固定32fps
	/// </summary>
	private void FixedUpdate()
	{
		// New segments are chosen only on the fixed timestep. While frozen, this branch is
		// skipped, so Update finishes the current segment and the fish then holds still.
		if (!m_bFrozen && m_bMoveStart)
		{
			//鱼开始移动
			m_v3CurPos = transform.position;

			// GetNextIndex clamps at m_iPointsLength - 1, so this check is what ends the path and
			// fires the done callback.
			if (m_iCurIndex >= m_iPointsLength - 1)
			{
				//到达路径终点

				m_bMoveStart = false;
				MoveDone();

				return;
			}

			// m_iMove starts at -1, so the first fixed step yields 0 and later steps alternate 1,
			// 0, 1. A segment is picked only on 0, which is once every m_iPointDoMove fixed steps.
			m_iMove = ++m_iMove % m_iPointDoMove;
			if (m_iMove == 0)
			{
				// The segment starts from the fish's actual rotation rather than the previous
				// target, so an unfinished Slerp carries on without a jump.
				m_quaCurRotation = transform.rotation;

				m_v3CurPoint = GetPoint(m_iCurIndex);
				m_iCurIndex = GetNextIndex(m_iCurIndex);
				m_v3NextPoint = GetPoint(m_iCurIndex);

				// This compares against the real position, not m_v3CurPoint. When the next point
				// equals it, no new timing starts and LookRotation is never given a zero vector.
				if (m_v3NextPoint != m_v3CurPos)
				{
					m_fPointStartTime = Time.time;

					if (!m_bLockRotation)
					{
						//鱼没有锁定旋转

						m_quaNextRotation = GetLookAtRotation(m_v3CurPos, m_v3NextPoint);
					}

					m_bLostDir = false;
				}
				else if (m_bLostDir && !m_bLockRotation)
				{
					//特殊路径点(路径终点直接跳过一段位移到达)，修正方向

					m_bLostDir = false;
					// When the direction is still unset and the next point equals the current
					// position, the fish is turned to face from the point at this entry's
					// iLastPointID toward the next point. Nothing happens when those two points
					// coincide.
					Vector3 v3PathLastPoint = GetPoint(GetPathLastPointID(m_iCurIndex));
					if (v3PathLastPoint != m_v3NextPoint)
					{
						transform.eulerAngles = GetLookAtEuler(v3PathLastPoint, m_v3NextPoint);
					}
				}
			}
		}
		else if (m_bMoveDelay)
		{
			//移动延迟
			if (Time.realtimeSinceStartup - m_fDelayStartTime >= m_fDelayTime)
			{
				MoveStart();
			}
		}
	}

	/// <summary>
	/// 获取下一路径点索引
	/// </summary>
	/// <param name="iCurIndex">当前路径点索引</param>
	/// <returns>下一路径点索引</returns>
	private int GetNextIndex(int iCurIndex)
	{
		// Steps by m_iPointDoMove points times the speed multiplier and clamps to the last index.
		// From 10, rate 1 gives 12 and rate 8 gives 26; in a 20-point path, 18 clamps to 19.
		int iNext = iCurIndex + m_iPointDoMove * m_iSpeedRate;
		if (iNext > m_iPointsLength - 1)
		{
			iNext = m_iPointsLength - 1;
		}

		return iNext;
	}

	/// <summary>
	/// 根据Z坐标，获取透视点
	/// </summary>
	/// <param name="fZPos">Z坐标</param>
	/// <returns>Z轴透视点</returns>
	private Vector3 GetPointZPix(float fZPos)
	{
		// Only z is ever written, so the result is (0, 0, layer start Z), which lifts each path
		// point into the layer's depth.
		m_v3ZPix.z = m_FishLayer.fStartZ;

		return m_v3ZPix;
	}

	/// <summary>
	/// 获取指定顺序编号的路径点
	/// </summary>
	/// <param name="index">路径点顺序编号</param>
	private Vector3 GetPoint(int index)
	{
		// An index at or past the count returns Vector3.zero. A negative index makes the list
		// throw; that is caught and logged, and it also yields zero.
		if (index < m_iPointsLength)
		{
			try
			{
				m_v3NewPoint = m_liOriPoints[index].v3Point + m_v3PathOffset + GetPointZPix(0);

				// x and y are scaled about the layer camera position by fScaleRateK times (z minus
				// fStartZ) plus fScaleRateB, and z is kept. With K 0.1, B 1 and depth 5, the
				// factor is 1.5, so a point 2 units right of the camera lands 3 units right.
				Vector3 v3TempNew = m_FishLayer.v3CameraPos + (m_v3NewPoint - m_FishLayer.v3CameraPos) * (m_FishLayer.fScaleRateK * (m_v3NewPoint.z - m_FishLayer.fStartZ) + m_FishLayer.fScaleRateB);
				m_v3NewPoint.x = v3TempNew.x;
				m_v3NewPoint.y = v3TempNew.y;

				if (Constant.s_bReverseView)
				{
					// The reversed view mirrors the point about fixed constants: x 10 becomes 118,
					// and y 10 becomes 63.8.
					m_v3NewPoint.x = -m_v3NewPoint.x + 128f;
					m_v3NewPoint.y = -m_v3NewPoint.y + 73.8f;
				}


				return m_v3NewPoint;
			}
			catch (ArgumentOutOfRangeException)
			{
				Debug.LogError("Fish:" + m_nFishID + "_index:" + index + ",m_iPointsLength:" + m_iPointsLength+",reallength:"+m_liOriPoints.Count);

				return Vector3.zero;
			}
		}

		return Vector3.zero;
	}

	/// <summary>
	/// 获取原始路径点坐标
	/// </summary>
	/// <param name="index">路径点顺序编号</param>
	private Vector3 GetOriPoint(int index)
	{
		if (index < m_iPointsLength)
		{
			try
			{
				// Same lookup as GetPoint but with no layer depth and no perspective scaling. z is
				// forced to 0, and the reversed-view mirror still applies.
				m_v3NewPoint = m_liOriPoints[index].v3Point + m_v3PathOffset;
				//本层z坐标为 0
				m_v3NewPoint.z = 0;

				if (Constant.s_bReverseView)
				{
					m_v3NewPoint.x = -m_v3NewPoint.x + 128f;
					m_v3NewPoint.y = -m_v3NewPoint.y + 73.8f;
				}

				return m_v3NewPoint;
			}
			catch (ArgumentOutOfRangeException)
			{
				Debug.LogError("Fish:" + m_nFishID + "_index:" + index + ",m_iPointsLength:" + m_iPointsLength + ",reallength:" + m_liOriPoints.Count);

				return Vector3.zero;
			}
		}

		return Vector3.zero;
	}

	/// <summary>
	/// 获取路径终点单位出现的路径点
	/// </summary>
	/// <param name="index">路径点顺序编号</param>
	/// <returns>路径终点ID</returns>
	private int GetPathLastPointID(int index)
	{
		if (index < m_iPointsLength)
		{
			// The returned iLastPointID is used by FixedUpdate as another index into this same
			// path. Out-of-range indices give 0.
			return m_liOriPoints[index].iLastPointID;
		}

		return 0;
	}

	/// <summary>
	/// 鱼开始移动
	/// </summary>
	void MoveStart()
	{
		// Sets m_bLostDir so the first stalled segment can still realign the fish. It then snaps
		// to the start point and faces either the locked angles or the raw next index (index + 1,
		// not the stepped one), and only then raises the start callback.
		m_bMoveDelay = false;
		m_bMoveStart = true;
		m_bLostDir = true;

		//控制鱼朝向
		Vector3 v3Start = GetPoint(m_iCurIndex);
		transform.position = v3Start;

		if (m_bLockRotation)
		{
			//鱼的朝向已锁定
			transform.eulerAngles = m_v3LockRotation;
		}
		else
		{
			Vector3 v3End = GetPoint(m_iCurIndex + 1);
			// Equal points would give LookRotation a zero direction, so the orientation is left
			// unchanged.
			if (v3Start != v3End)
			{
				transform.eulerAngles = GetLookAtEuler(v3Start, v3End);
			}
		}

		if (AcStartMoveCallBack != null)
		{
			AcStartMoveCallBack();
		}
	}

	/// <summary>
	/// 路径移动结束
	/// </summary>
	private void MoveDone()
	{
		// Clears both flags before the callback. This is reached at path end, on a missing path,
		// when the start index is already near the end, and from ChangeScene during a delay.
		m_bMoveDelay = false;
		m_bMoveStart = false;

		if (AcMoveDoneCallBack != null)
		{
			AcMoveDoneCallBack();
		}
	}

	/// <summary>
	/// 获取朝向方向欧拉角度,从起点朝向目标点
	/// </summary>
	/// <param name="v3Ori">起</param>
	/// <param name="v3Tar">终</param>
	private Vector3 GetLookAtEuler(Vector3 v3Ori, Vector3 v3Tar)
	{
		// Callers compare the two points first, because a zero direction gives LookRotation
		// nothing to face.
		m_v3LookForward = v3Tar - v3Ori;
		m_quaLookAt = Quaternion.LookRotation(m_v3LookForward);

		return m_quaLookAt.eulerAngles;
	}

	/// <summary>
	/// 获取朝向方向四元角度,从起点朝向目标点
	/// </summary>
	/// <param name="v3Ori">起</param>
	/// <param name="v3Tar">终</param>
	/// <returns>四元角度</returns>
	private Quaternion GetLookAtRotation(Vector3 v3Ori, Vector3 v3Tar)
	{
		m_v3LookForward = v3Tar - v3Ori;

		return Quaternion.LookRotation(m_v3LookForward);
	}

	/// <summary>
	/// 设置回调
	/// </summary>
	/// <param name="AcStartMoveCallBack">路径点开始移动回调</param>
	/// <param name="AcMoveDoneCallBack">路径移动结束回调</param>
	public void SetCallBack(Action AcStartMoveCallBack, Action AcMoveDoneCallBack)
	{
		// Callbacks stay until Clear, ClearAcCallBack or the next call replaces them. Set them
		// before PlayMove, since MoveStart or MoveDone can fire inside it.
		this.AcStartMoveCallBack = AcStartMoveCallBack;
		this.AcMoveDoneCallBack = AcMoveDoneCallBack;
	}	

	/// <summary>
	/// 播放移动
	/// </summary>
	/// <param name="fish">鱼</param>
	/// <param name="iFishLayer">鱼层</param>
	/// <param name="sPathName">路径名</param>
	/// <param name="fMsgDelay">消息延时</param>
	/// <param name="FishLayer">鱼所在层</param>
	public void PlayMove(Fish fish, int iFishLayer, string sPathName, float fMsgDelay, FishLayerCtr.StFishLayer FishLayer)
	{
		// Chooses rotation locking by fish type, loads the named point list and turns elapsed time
		// into a start index. It then either starts at once or arms the delay that FixedUpdate
		// counts down.
		m_nFishID = fish.Id;
		m_nFishType = fish.Type;
		m_FishLayer = FishLayer;

		//基准鱼种类有限,程序写死

		if (m_nFishType == 15)
		{
			////棕色电鳗
			m_bLockRotation = true;
			// Types 15, 77, 88 and 82 keep a fixed zero rotation, while every other type turns
			// along its path.
			m_v3LockRotation = Vector3.zero;
		}
		else if (m_nFishType == 77)
		{
			////冰冻炸弹

			m_bLockRotation = true;
			m_v3LockRotation = Vector3.zero;
		}
		else if (m_nFishType == 88)
		{
			////聚宝盆及官员宝箱

			m_bLockRotation = true;
			m_v3LockRotation = Vector3.zero;
		}
		else if (m_nFishType == 82)
		{
			////聚宝盆外框

			m_bLockRotation = true;
			m_v3LockRotation = Vector3.zero;
		}
		else
		{
			m_bLockRotation = false;
		}

		m_iSpeedRate = m_iDefultSpeedRate;

		// An unknown path name ends the run immediately through MoveDone, which fires the done
		// callback.
		if (!AssetsLoadCtr.s_dtyPaths.ContainsKey(sPathName))
		{
			Debug.LogError("Error Path Not Found!!! PathName:" + sPathName);

			MoveDone();

			return;
		}

		// The list is taken by reference from the static dictionary, so every fish on this path
		// reads the same points.
		m_liOriPoints = AssetsLoadCtr.s_dtyPaths[sPathName];

		m_iPointsLength = m_liOriPoints.Count;

		// The message delay is added to elapsed time, and then path delay and elapsed time cancel
		// each other; this updates the Fish object itself. PathDelay 2 with Elapsed 0.5 leaves a
		// 1.5 s wait from index 0. PathDelay 0.3 with Elapsed 1.3 leaves no wait and Elapsed 1.0.
		fish.Elapsed += fMsgDelay;
		if (fish.PathDelay >= fish.Elapsed)
		{
			fish.PathDelay -= fish.Elapsed;
			fish.Elapsed = 0;
		}
		else
		{
			fish.Elapsed -= fish.PathDelay;
			fish.PathDelay = 0;
		}

		m_fDelayTime = fish.PathDelay;
		// Each 0.065 s of elapsed time is one point, truncated, so Elapsed 1.0 starts at index 15.
		m_iCurIndex = (int)(fish.Elapsed / 0.065f);

		// A start within the last two points counts as already finished.
		if (m_iCurIndex >= m_iPointsLength - 2)
		{
			MoveDone();

			return;
		}

		//路径坐标偏移
		m_v3PathOffset.x = fish.PathOffset.x * 0.1f;
		// Offsets are scaled by 0.1 and y is negated before being added to every point.
		m_v3PathOffset.y = -fish.PathOffset.y * 0.1f;
		m_v3PathOffset.z = fish.PathOffset.z * 0.1f;

		//移动开始
		if (m_fDelayTime > 0)
		{
			// The delay is timed with realtimeSinceStartup, so Time.timeScale does not stretch it.
			m_fDelayStartTime = Time.realtimeSinceStartup;
			m_bMoveDelay = true;
		}
		else
		{
			MoveStart();
		}
	}

	/// <summary>
	/// 获取鱼所在层固定Z方向坐标
	/// </summary>
	/// <param name="iLayer">鱼所在层</param>
	/// <returns>固定Z方向坐标</returns>
	float GetLayerZPos(int iLayer)
	{
		return 0.0f;
	}

	/// <summary>
	/// 停止移动
	/// </summary>
	public void StopMove()
	{
		// Halts both the delay and path movement without firing the done callback. Update stops as
		// well because it checks m_bMoveStart.
		m_bMoveDelay = false;
		m_bMoveStart = false;

		KillTween();
	}

	/// <summary>
	/// 清空当前效果
	/// </summary>
	private void KillTween()
	{
		// Kills any stored DOTween tweens and drops the references, so a later call does nothing.
		if (m_twCurRotate != null)
		{
			m_twCurRotate.Kill();
			m_twCurRotate = null;
		}

		if (m_twCurMove != null)
		{
			m_twCurMove.Kill();
			m_twCurMove = null;
		}
	}

	/// <summary>
	/// 当前鱼快速离开场景
	/// </summary>
	public void ChangeScene()
	{
		// A multiplier of 8 makes each segment jump 16 points instead of 2, so the fish runs off
		// its path quickly while still being interpolated.
		m_iSpeedRate = 8;

		// Callbacks are cleared first, so neither the rest of the path nor the MoveDone below
		// notifies anyone.
		ClearAcCallBack();

		// A fish still waiting out its delay never appears and is finished at once.
		if (m_bMoveDelay)
		{
			m_bMoveDelay = false;

			MoveDone();
		}
	}

	/// <summary>
	/// 鱼被回收
	/// </summary>
	void OnDestroy()
	{
		KillTween();

		ClearAcCallBack();
	}

	/// <summary>
	/// 清除回调
	/// </summary>
	private void ClearAcCallBack()
	{
		AcStartMoveCallBack = null;
		AcMoveDoneCallBack = null;
	}

	/// <summary>
	/// 旧版动画中鱼游动速度
	/// </summary>
	/// <param name="speed">速度</param>
	private void SetFishSwimSpeed(float speed)
	{
		// Only the legacy Animation clip named Swim is changed; Animator-driven fish are left
		// alone.
		if (m_aniOld)
			m_aniOld["Swim"].speed = speed;
	}

	/// <summary>
	/// 快进
	/// </summary>
	/// <param name="fTime">时间</param>
	public void SpeedUp(float fTime)
	{
		if (m_bMoveDelay)
		{
			// During a delay, a skip that ends before the delay does only shortens the delay.
			// Otherwise movement starts and the excess carries over: delay started at 100 for 3 s,
			// now 101, fTime 5 gives 106 against 103, so 3 s (46 points) are skipped.
			float fDelayEndTime = Time.realtimeSinceStartup + fTime;
			float fEndTime = m_fDelayStartTime + m_fDelayTime;
			if (fDelayEndTime <= fEndTime)
			{
				m_fDelayTime -= fTime;

				return;
			}
			else
			{
				fTime = fDelayEndTime - fEndTime;

				m_fDelayTime = 0;

				MoveStart();
			}
		}

		m_iCurIndex += (int)(fTime / 0.065f);
		// As in PlayMove, landing within the last two points ends the run.
		if (m_iCurIndex >= m_iPointsLength - 2)
		{
			MoveDone();
		}
	}

	/// <summary>
	/// 全屏冰冻打开
	/// </summary>
	/// <param name="fLastTime">持续时间</param>
	public void SubsOpenfishfrozen(float fLastTime)
	{
		// While this is set, FixedUpdate picks no new segments, so the fish stops after its
		// current one; a pending delay still counts down.
		m_bFrozen = true;
	}

	/// <summary>
	/// 全屏冰冻关闭
	/// </summary>
	public void SubsClosefishfrozen()
	{
		m_bFrozen = false;

		// Unfreezing restarts the swim animation through OneFish, when that component sits on the
		// same object.
		OneFish oneFish = gameObject.GetComponent<OneFish>();
		if (oneFish)
		{
			oneFish.PlayAni(OneFish.EmAniType.Swim, false);
		}
	}

	/// <summary>
	/// 清除
	/// </summary>
	private void Clear()
	{
		//路径数据
		m_iCurIndex = 0;
		// Resets per-run state on disable so a pooled fish starts its next PlayMove clean. Cached
		// body and animation components are kept, and m_nFishType is left for PlayMove to
		// overwrite.
		m_iPointsLength = 0;
		m_liOriPoints = null;

		m_bMoveStart = false;
		m_fDelayTime = 0.0f;
		m_bMoveDelay = false;
		m_fDelayStartTime = 0.0f;
		m_v3PathOffset = Vector3.zero;
		// -1 makes the first fixed step after a restart choose a segment immediately.
		m_iMove = -1;

		m_iSpeedRate = m_iDefultSpeedRate;

		m_bLostDir = true;

		m_bFishShowed = false;
		m_v3CurPos = Vector3.zero;

		m_v3CurPoint = Vector3.zero;
		m_v3NextPoint = Vector3.one;

		//考虑到回收重利用，避免有遗漏对象参数初始化
		AcStartMoveCallBack = null;
		AcMoveDoneCallBack = null;

		m_bLockRotation = false;
		m_bFrozen = false;

		m_FishLayer = default(FishLayerCtr.StFishLayer);
		m_fPointStartTime = 0.0f;
		m_nFishID = 0;
		m_v3ZPix = Vector3.zero;
	}
}
