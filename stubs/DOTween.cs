// Stand-in for the tweening library (DG.Tweening): tweens that move a value over the frames by scaled
// time, with delays, eases, yoyo loops, ids and callbacks; only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad, OutQuad, InBack, OutBack, InOutBack, InOutSine }

	public enum LoopType { Yoyo }

	public delegate void TweenCallback();

	public class Tweener
	{
		internal readonly UnityEngine.Object target;
		internal object id;
		internal bool killed;
		readonly float duration;
		readonly Action begin;
		readonly Action<float> apply;
		readonly bool eased;
		float delay, elapsed;
		int loops = 1, loop;
		bool begun;
		Ease ease = Ease.OutQuad;
		TweenCallback onStart, onPlay, onComplete;

		/// <summary>begin takes the start value; apply sets the value for a progress from 0 to 1 (eased unless eased is false).</summary>
		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply, bool eased = true)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
			this.eased = eased;
			DOTween.tweens.Add(this);
		}

		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
		public Tweener SetId(object id) { this.id = id; return this; }
		public Tweener OnStart(TweenCallback action) { onStart = action; return this; }
		public Tweener OnPlay(TweenCallback action) { onPlay = action; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		/// <summary>Advances by dt; true once the tween is over (finished, or its target destroyed).</summary>
		internal bool Step(float dt)
		{
			if (!target)
				return true;
			if (!begun)
			{
				delay -= dt;
				if (delay > 0)
					return false;
				dt = -delay;
				begun = true;
				begin();
				onStart?.Invoke();
				onPlay?.Invoke();
			}
			elapsed += dt;
			while (true)
			{
				float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
				if (loop % 2 == 1)
					t = 1 - t;
				apply(eased ? Evaluate(ease, t) : t);
				if (elapsed < duration)
					return false;
				loop++;
				if (loops >= 0 && loop >= loops)
				{
					onComplete?.Invoke();
					return true;
				}
				elapsed = duration <= 0 ? 0 : elapsed - duration;
				if (duration <= 0)
					return false;
			}
		}

		static float Evaluate(Ease ease, float t)
		{
			const float s = 1.70158f, s2 = s * 1.525f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				case Ease.InOutBack:
					if (t < 0.5f) { t *= 2; return 0.5f * t * t * ((s2 + 1) * t - s2); }
					t = 2 * t - 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				default: return -t * (t - 2);
			}
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		public static int Kill(object targetOrId)
		{
			return KillWhere(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
		}

		internal static int KillWhere(Func<Tweener, bool> match)
		{
			List<Tweener> found = tweens.Where(match).ToList();
			foreach (Tweener t in found)
			{
				t.killed = true;
				tweens.Remove(t);
			}
			return found.Count;
		}

		internal static void killAll() { KillWhere(t => true); }

		internal static void Step(float dt)
		{
			foreach (Tweener t in tweens.ToArray())
			{
				if (!t.killed && t.Step(dt))
				{
					t.killed = true;
					tweens.Remove(t);
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localScale, k => target.localScale = Lerp(from, endValue, k));
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>Random offsets of up to strength that die down, ending on the start scale.</summary>
		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localScale, k =>
			{
				// vibrato and randomness are ignored in this stub, and the offset is a fresh
				// uniform random pick each frame; in DOTween they set how often the shake vibrates
				// and how random its direction is.
				float amount = strength * (1 - k);
				target.localScale = from + new Vector3(UnityEngine.Random.Range(-amount, amount), UnityEngine.Random.Range(-amount, amount), 0);
			}, false);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			// DOTween's default rotate mode takes the shortest way round, but this stub lerps each
			// Euler angle straight; for example, from 350 to 10 degrees it turns back through 340
			// degrees rather than forward through 20.
			return new Tweener(target, duration, () => from = target.localRotation.eulerAngles, k => target.localRotation = Quaternion.Euler(Lerp(from, endValue, k)));
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.anchoredPosition, k => target.anchoredPosition = Lerp(from, endValue, k));
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			float from = 0;
			return new Tweener(target, duration, () => from = target.color.a, k =>
			{
				Color c = target.color;
				c.a = from + (endValue - from) * k;
				target.color = c;
			});
		}

		public static int DOKill(this Component target)
		{
			return DOTween.KillWhere(t => t.target == target);
		}
	}
}
