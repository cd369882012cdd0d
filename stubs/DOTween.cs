// Stand-in for the DOTween plug-in (DG.Tweening), written from the game's calls: transform tweens
// that advance every frame from an updater object kept across loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, InOutQuad }
	public enum LoopType { Yoyo }

	public class Tweener
	{
		internal Transform target;
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Func<Vector3, Vector3> end;
		internal float duration;
		float delay, elapsed;
		int loops = 1;
		bool yoyo, started;
		/// <summary>
		/// The default ease here is Linear, whereas DOTween defaults to OutQuad, so tweens without
		/// SetEase run at a constant rate.
		/// </summary>
		Ease ease = Ease.Linear;
		Vector3 from, to;
		TweenCallback onComplete;

		public Tweener SetEase(Ease e) { ease = e; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; yoyo = loopType == LoopType.Yoyo; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }

		internal void Advance(float dt)
		{
			if (target == null) { ShortcutExtensions.tweens.Remove(this); return; }
			elapsed += dt;
			if (elapsed < delay) return;
			if (!started)
			{
				// The start value is read when the tween starts, after its delay.
				started = true;
				from = getter();
				to = end(from);
			}
			float t = elapsed - delay;
			int loop = (int)(t / duration);
			if (loops != -1 && loop >= loops) { Complete(); return; }
			float p = (t - loop * duration) / duration;
			Set(yoyo && loop % 2 == 1 ? 1 - p : p);
		}

		internal void Complete()
		{
			ShortcutExtensions.tweens.Remove(this);
			if (!started) { from = getter(); to = end(from); }
			Set(yoyo && loops % 2 == 0 ? 0 : 1);
			if (onComplete != null) onComplete();
		}

		void Set(float p)
		{
			if (ease == Ease.InOutQuad) p = p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
			setter(from + (to - from) * p);
		}
	}

	class DOTweenUpdater : MonoBehaviour
	{
		void Update()
		{
			foreach (Tweener t in ShortcutExtensions.tweens.ToList())
				if (ShortcutExtensions.tweens.Contains(t)) t.Advance(Time.deltaTime);
		}
	}

	public static class ShortcutExtensions
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		static DOTweenUpdater updater;

		static Tweener To(Transform target, Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, Vector3> end, float duration)
		{
			if (updater == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				updater = go.AddComponent<DOTweenUpdater>();
			}
			Tweener t = new Tweener { target = target, getter = getter, setter = setter, end = end, duration = duration };
			tweens.Add(t);
			return t;
		}

		/// <summary>
		/// The snapping argument is ignored in this stub, here and in the other moves; DOTween
		/// rounds the values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position, v => target.position = v, s => endValue, duration);
		}
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position, v => target.position = v, s => new Vector3(s.x, endValue, s.z), duration);
		}
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, s => endValue, duration);
		}
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(endValue, s.y, s.z), duration);
		}
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(s.x, endValue, s.z), duration);
		}
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, () => target.localScale, v => target.localScale = v, s => endValue, duration);
		}
		public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localScale, v => target.localScale = v, s => new Vector3(s.x, s.y, endValue), duration);
		}

		/// <summary>Ends the target's tweens; with complete, each first jumps to its end and calls back.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			List<Tweener> killed = tweens.Where(t => t.target == target).ToList();
			foreach (Tweener t in killed)
			{
				tweens.Remove(t);
				if (complete) t.Complete();
			}
			return killed.Count;
		}

		/// <summary>Tweens play from their start here, so this only counts the target's tweens.</summary>
		public static int DOPlay(this Component target) { return tweens.Count(t => t.target == target); }
	}
}
