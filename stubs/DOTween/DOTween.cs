// Stand-in for Demigiant DOTween (DG.Tweening): tweens, sequences and the shortcut extensions the game calls,
// driven each frame by a hidden DontDestroyOnLoad component with Time.deltaTime.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Plugins.Options { }

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Tick(Time.deltaTime); }
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, InOutSine, OutQuad, InOutQuad, OutCubic, InExpo, OutExpo, InBack, OutBack, InOutBack, InOutBounce }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast }

	public abstract class Tween
	{
		internal const float Eps = 1e-4f;
		internal object target;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.Linear;
		internal bool autoKill = true, playing = true, active = true, inSeq, started, complete;
		internal float pos;
		internal TweenCallback onComplete;

		internal abstract float Duration { get; }
		internal float Full { get { return loops < 0 ? float.PositiveInfinity : Duration * loops; } }
		internal bool Dead { get { return target is UnityEngine.Object o && o == null; } }
		internal abstract void Startup();
		internal abstract void Apply(int loop, float t);
		internal abstract void GoBack();

		// Moves the tween to position p (delay-free, loops included), firing OnComplete on reaching the end.
		internal void Goto(float p)
		{
			float full = Full, d = Duration;
			if (p >= full - Eps) p = full;
			pos = p;
			if (!started) { started = true; Startup(); }
			if (p >= full) Apply(loops < 0 ? 0 : loops - 1, d);
			else { int loop = d > 0 ? (int)(p / d) : 0; Apply(loop, p - loop * d); }
			if (p >= full && !complete) { complete = true; if (onComplete != null) onComplete(); }
		}

		internal void Tick(float dt)
		{
			if (!active || inSeq || !playing || complete) return;
			if (Dead) { Kill(); return; }
			float np = pos + dt, d = Duration;
			if (loops < 0 && d > 0 && np >= 2 * d) np -= 2 * d * (int)(np / (2 * d));
			Goto(np);
			if (complete && autoKill && active) Kill();
		}

		public void Kill(bool complete = false)
		{
			if (!active || inSeq) return;
			if (complete) Complete();
			active = false;
		}

		public void Complete()
		{
			if (active && !inSeq && loops >= 0 && !complete) Goto(Full);
		}

		/// <summary>
		/// includeDelay is ignored because this stub has no delays, while DOTween can replay a
		/// tween's delay on restart.
		/// </summary>
		public void Restart(bool includeDelay = true)
		{
			if (!active || inSeq) return;
			GoBack();
			playing = true;
		}

		public void Rewind(bool includeDelay = true)
		{
			if (!active || inSeq) return;
			GoBack();
			playing = false;
		}

		internal static float Eval(Ease e, float x)
		{
			if (x <= 0) return 0;
			if (x >= 1) return 1;
			const float s = 1.70158f, s2 = s * 1.525f;
			switch (e)
			{
				case Ease.InOutSine: return -0.5f * (System.MathF.Cos(System.MathF.PI * x) - 1);
				case Ease.OutQuad: return x * (2 - x);
				case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : -1 + (4 - 2 * x) * x;
				case Ease.OutCubic: x -= 1; return x * x * x + 1;
				case Ease.InExpo: return System.MathF.Pow(2, 10 * (x - 1));
				case Ease.OutExpo: return 1 - System.MathF.Pow(2, -10 * x);
				case Ease.InBack: return x * x * ((s + 1) * x - s);
				case Ease.OutBack: x -= 1; return x * x * ((s + 1) * x + s) + 1;
				case Ease.InOutBack:
					x *= 2;
					if (x < 1) return 0.5f * x * x * ((s2 + 1) * x - s2);
					x -= 2; return 0.5f * (x * x * ((s2 + 1) * x + s2) + 2);
				case Ease.InOutBounce: return x < 0.5f ? (1 - OutBounce(1 - 2 * x)) * 0.5f : OutBounce(2 * x - 1) * 0.5f + 0.5f;
				default: return x;
			}
		}

		static float OutBounce(float x)
		{
			const float k = 7.5625f, w = 2.75f;
			if (x < 1 / w) return k * x * x;
			if (x < 2 / w) { x -= 1.5f / w; return k * x * x + 0.75f; }
			if (x < 2.5f / w) { x -= 2.25f / w; return k * x * x + 0.9375f; }
			x -= 2.625f / w; return k * x * x + 0.984375f;
		}
	}

	public class Tweener : Tween
	{
		readonly float duration;
		readonly System.Func<System.Action<float>> setup;
		System.Action<float> apply;

		// setup reads the start value when the tween first runs and returns the setter for an eased fraction.
		internal Tweener(object target, float duration, System.Func<System.Action<float>> setup)
		{
			this.target = target; this.duration = duration; this.setup = setup; ease = Ease.OutQuad;
		}

		internal override float Duration { get { return duration; } }
		internal override void Startup() { if (!Dead) apply = setup(); }

		internal override void Apply(int loop, float t)
		{
			float f = duration > 0 ? t / duration : 1;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1 - f;
			if (apply != null && !Dead) apply(Eval(ease, f));
		}

		internal override void GoBack()
		{
			if (started && apply != null && !Dead) apply(Eval(ease, 0));
			pos = 0; complete = false;
		}
	}

	public sealed class Sequence : Tween
	{
		class Part { public float at; public Tween tw; public TweenCallback cb; public bool fired; }
		readonly List<Part> parts = new List<Part>();
		List<Part> sorted;
		float duration, lastAt;
		int curLoop;

		internal override float Duration { get { return duration; } }

		Sequence Add(float at, Tween tw, TweenCallback cb)
		{
			if (tw != null)
			{
				tw.inSeq = true;
				duration = System.MathF.Max(duration, at + (tw.loops < 0 ? tw.Duration : tw.Full));
				lastAt = at;
			}
			else duration = System.MathF.Max(duration, at);
			parts.Add(new Part { at = at, tw = tw, cb = cb });
			sorted = null;
			return this;
		}

		public Sequence Append(Tween t) { return Add(duration, t, null); }
		public Sequence Join(Tween t) { return Add(lastAt, t, null); }
		public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t, null); }
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(TweenCallback callback) { return Add(duration, null, callback); }
		public Sequence InsertCallback(float atPosition, TweenCallback callback) { return Add(atPosition, null, callback); }

		internal override void Startup() { }

		/// <summary>
		/// This stub ignores both the loop type and the ease here. A Yoyo sequence therefore
		/// restarts forward each loop, and SetEase has no effect. DOTween plays every second Yoyo
		/// loop backwards and eases the whole sequence timeline.
		/// </summary>
		internal override void Apply(int loop, float t)
		{
			if (loop != curLoop) { Run(duration); ResetParts(); curLoop = loop; }
			Run(t);
		}

		void Run(float t)
		{
			if (sorted == null) sorted = parts.OrderBy(p => p.at).ToList();
			foreach (Part p in sorted)
			{
				if (!active || t < p.at) break;
				if (p.cb != null) { if (!p.fired) { p.fired = true; p.cb(); } }
				else if (!p.tw.complete) p.tw.Goto(System.MathF.Min(t - p.at, p.tw.loops < 0 ? p.tw.Duration : p.tw.Full));
			}
		}

		void ResetParts()
		{
			for (int i = parts.Count - 1; i >= 0; i--)
			{
				parts[i].fired = false;
				if (parts[i].tw != null) parts[i].tw.GoBack();
			}
		}

		internal override void GoBack()
		{
			if (started) ResetParts();
			pos = 0; curLoop = 0; complete = false;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject driver;

		internal static T Add<T>(T t) where T : Tween
		{
			if (driver == null)
			{
				tweens.Clear();
				driver = new GameObject("[DOTween]");
				driver.AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(driver);
			}
			tweens.Add(t);
			return t;
		}

		internal static void Tick(float dt)
		{
			int n = tweens.Count;
			for (int i = 0; i < n; i++) tweens[i].Tick(dt);
			tweens.RemoveAll(t => !t.active || t.inSeq);
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		/// <summary>
		/// This stub matches only a tween's target, while DOTween also matches an id set with
		/// SetId.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
				if (t.active && !t.inSeq && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
		public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener To(object target, float duration, System.Func<System.Action<float>> setup)
		{
			return DOTween.Add(new Tweener(target, duration, setup));
		}

		static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
		static Vector2 Lerp(Vector2 a, Vector2 b, float f) { return a + (b - a) * f; }
		static Color Lerp(Color a, Color b, float f)
		{
			return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
		}

		// Fast: each euler angle takes the short way round to its end value.
		static Vector3 Shortest(Vector3 s, Vector3 e)
		{
			return new Vector3(s.x + Delta(s.x, e.x), s.y + Delta(s.y, e.y), s.z + Delta(s.z, e.z));
		}

		static float Delta(float a, float b) { float d = (b - a) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

		/// <summary>
		/// The snapping argument is ignored in this and every shortcut below. DOTween rounds the
		/// tweened values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { Vector3 s = t.position; return f => t.position = Lerp(s, endValue, f); });
		}

		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { float s = t.position.x; return f => { Vector3 p = t.position; p.x = s + (endValue - s) * f; t.position = p; }; });
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { float s = t.position.y; return f => { Vector3 p = t.position; p.y = s + (endValue - s) * f; t.position = p; }; });
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { Vector3 s = t.localPosition; return f => t.localPosition = Lerp(s, endValue, f); });
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return To(t, duration, () => { Vector3 s = t.eulerAngles, e = Shortest(s, endValue); return f => t.eulerAngles = Lerp(s, e, f); });
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return To(t, duration, () => { Vector3 s = t.localEulerAngles, e = Shortest(s, endValue); return f => t.localEulerAngles = Lerp(s, e, f); });
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, duration, () => { Vector3 s = t.localScale; return f => t.localScale = Lerp(s, endValue, f); });
		}

		// Jumps numJumps times jumpPower high (a parabola each) while moving in a line to endValue.
		public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			// A numJumps of 0 or less gives no vertical motion here, while DOTween raises it to 1.
			Tweener tw = To(t, duration, () =>
			{
				Vector3 s = t.localPosition;
				return f =>
				{
					float u = f * numJumps; u -= System.MathF.Floor(u);
					if (f >= 1) u = 0;
					t.localPosition = Lerp(s, endValue, f) + new Vector3(0, jumpPower * 4 * u * (1 - u), 0);
				};
			}).SetEase(Ease.Linear);
			Sequence seq = DOTween.Sequence().Append(tw);
			seq.target = t;
			return seq;
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { Vector2 s = t.anchoredPosition; return f => t.anchoredPosition = Lerp(s, endValue, f); });
		}

		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, duration, () => { float s = t.anchoredPosition.y; return f => { Vector2 p = t.anchoredPosition; p.y = s + (endValue - s) * f; t.anchoredPosition = p; }; });
		}

		public static Tweener DOColor(this Image t, Color endValue, float duration)
		{
			return To(t, duration, () => { Color s = t.color; return f => t.color = Lerp(s, endValue, f); });
		}

		public static Tweener DOColor(this Text t, Color endValue, float duration)
		{
			return To(t, duration, () => { Color s = t.color; return f => t.color = Lerp(s, endValue, f); });
		}

		public static Tweener DOColor(this Material t, Color endValue, float duration)
		{
			return To(t, duration, () => { Color s = t.color; return f => t.color = Lerp(s, endValue, f); });
		}

		public static Tweener DOFade(this Image t, float endValue, float duration)
		{
			return To(t, duration, () => { float s = t.color.a; return f => { Color c = t.color; c.a = s + (endValue - s) * f; t.color = c; }; });
		}

		public static int DOKill(this Component t, bool complete = false) { return DOTween.Kill(t, complete); }
	}
}
