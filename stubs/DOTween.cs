// Stand-in for the DOTween tweening library: local rotate, move and jump tweens on transforms, ticked on scaled time by the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear
	}

	public enum RotateMode
	{
		FastBeyond360,
		WorldAxisAdd
	}

	public class Tween
	{
		internal Transform target;
		internal float duration;
		internal float delay;
		internal float elapsed;
		internal bool started;
		internal bool paused;
		internal Ease ease;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;
	}

	public class Tweener : Tween
	{
	}

	public class Sequence : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			// SetEase only stores the ease, which Tick never reads, so every tween here moves
			// linearly; DOTween applies OutQuad by default or the ease that was set.
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Tweener tween = new Tweener();
			if (mode == RotateMode.WorldAxisAdd)
			{
				Quaternion start = target.rotation;
				tween.begin = () => start = target.rotation;
				tween.apply = p => target.rotation = Quaternion.Euler(endValue * p) * start;
			}
			else
			{
				Vector3 from = Vector3.zero;
				tween.begin = () => from = target.localRotation.eulerAngles;
				tween.apply = p => target.localRotation = Quaternion.Euler(from + (endValue - from) * p);
			}
			return TweenRunner.Add(tween, target, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Tweener tween = new Tweener();
			Vector3 from = Vector3.zero;
			tween.begin = () => from = target.localPosition;
			tween.apply = p => target.localPosition = Snap(from + (endValue - from) * p, snapping);
			return TweenRunner.Add(tween, target, duration);
		}

		public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Sequence tween = new Sequence();
			Vector3 from = Vector3.zero;
			tween.begin = () => from = target.localPosition;
			tween.apply = p =>
			{
				Vector3 v = from + (endValue - from) * p;
				if (p < 1f)
				{
					v.y += jumpPower * MathF.Abs(MathF.Sin(p * numJumps * MathF.PI));
				}
				target.localPosition = Snap(v, snapping);
			};
			return TweenRunner.Add(tween, target, duration);
		}

		public static int DOPause(this Transform target)
		{
			return TweenRunner.Pause(target);
		}

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
		}
	}

	internal static class TweenRunner
	{
		static List<Tween> tweens = new List<Tween>();

		internal static T Add<T>(T tween, Transform target, float duration) where T : Tween
		{
			tween.target = target;
			tween.duration = duration;
			tweens.Add(tween);
			return tween;
		}

		internal static int Pause(Transform target)
		{
			int count = 0;
			foreach (Tween tween in tweens)
			{
				if (tween.target == target && !tween.paused)
				{
					tween.paused = true;
					count++;
				}
			}
			return count;
		}

		internal static void Tick(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tweens.Contains(tween))
				{
					continue;
				}
				if (!tween.target || !tween.target.gameObject)
				{
					tweens.Remove(tween);
					continue;
				}
				if (tween.paused)
				{
					continue;
				}
				float dt = deltaTime;
				if (tween.delay > 0f)
				{
					tween.delay -= dt;
					if (tween.delay > 0f)
					{
						continue;
					}
					dt = -tween.delay;
				}
				if (!tween.started)
				{
					tween.started = true;
					tween.begin();
				}
				tween.elapsed += dt;
				float t = tween.duration > 0f ? MathF.Min(tween.elapsed / tween.duration, 1f) : 1f;
				tween.apply(t);
				if (t >= 1f)
				{
					tweens.Remove(tween);
					if (tween.onComplete != null)
					{
						tween.onComplete();
					}
				}
			}
		}

		internal static void Clear()
		{
			tweens.Clear();
		}
	}
}

namespace DG.Tweening.Core
{
	// Present so that a file importing this namespace compiles; nothing here is called.
	internal static class CoreNamespace
	{
	}
}

namespace DG.Tweening.Plugins.Options
{
	// Present so that a file importing this namespace compiles; nothing here is called.
	internal static class OptionsNamespace
	{
	}
}
