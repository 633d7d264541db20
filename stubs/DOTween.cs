// Stand-in for the DOTween plugin: a small tween engine that the engine stand-in's frame step
// drives. A tween takes its start value on its first step and sets
// start + (end - start) * ease(t); loops restart from the start.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	/// <summary>
	/// DOTween itself has around thirty easings, Linear among them; only six names exist here, and
	/// Eased gives Unset and OutQuad the same OutQuad formula, which is DOTween's default ease.
	/// </summary>
	public enum Ease {
		Unset,
		InSine,
		OutQuad,
		OutCubic,
		OutExpo,
		OutElastic
	}

	/// <summary>
	/// DOTween also offers FastBeyond360 and WorldAxisAdd; only these two modes exist here.
	/// </summary>
	public enum RotateMode {
		Fast,
		LocalAxisAdd
	}

	public delegate void TweenCallback();

	public class Tween {
		class Completion : YieldInstruction {
			internal Tween tween;

			internal override bool Ready { get { return !tween.active; } }
		}

		internal object target;
		internal float duration;
		internal int loops = 1;
		internal bool active = true;
		internal Func<Action<float>> setup;
		Action<float> apply;
		Ease ease;
		AnimationCurve curve;
		TweenCallback onComplete;
		float elapsed;

		public Tween SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		public Tween SetEase(AnimationCurve curve) {
			this.curve = curve;
			return this;
		}

		/// <summary>-1 loops forever; 0 and 1 play once.</summary>
		public Tween SetLoops(int loops) {
			// No LoopType can be given, unlike in DOTween, so every loop restarts from the start
			// value as DOTween's default Restart does; Yoyo and Incremental are not available.
			this.loops = loops;
			return this;
		}

		public Tween OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		public YieldInstruction WaitForCompletion() {
			return new Completion { tween = this };
		}

		internal float Eased(float t) {
			if (curve != null) {
				return curve.Evaluate(t);
			}
			switch (ease) {
				case Ease.InSine:
					return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutCubic:
					return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.OutExpo:
					return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				case Ease.OutElastic:
					return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
				default:
					return 1f - (1f - t) * (1f - t);
			}
		}

		internal void Step(float deltaTime) {
			if (target is UnityEngine.Object owner && !owner) {
				active = false;
				return;
			}
			elapsed += deltaTime;
			Goto(elapsed);
		}

		internal virtual void Goto(float time) {
			apply = apply ?? setup();
			int loop = duration > 0f ? (int)(time / duration) : int.MaxValue;
			if (loops >= 0 && loop >= Math.Max(loops, 1)) {
				apply(Eased(1f));
				Finish();
			}
			else {
				apply(Eased(time / duration - loop));
			}
		}

		internal void Finish() {
			if (active) {
				active = false;
				try {
					onComplete?.Invoke();
				}
				catch (Exception e) {
					Debug.LogError(e);
				}
			}
		}
	}

	/// <summary>Plays its tweens and intervals one after another, as one tween.</summary>
	public class Sequence : Tween {
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		float lastPosition;
		int lastLoop;

		public Sequence Append(Tween tween) {
			DOTween.tweens.Remove(tween);
			items.Add(new KeyValuePair<float, Tween>(duration, tween));
			duration += tween.duration;
			return this;
		}

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		internal override void Goto(float time) {
			int loop = duration > 0f ? (int)(time / duration) : int.MaxValue;
			bool done = loops >= 0 && loop >= Math.Max(loops, 1);
			if (loop != lastLoop || done) {
				Play(duration);
				lastPosition = 0f;
				lastLoop = loop;
			}
			if (done) {
				Finish();
				return;
			}
			Play(time - loop * duration);
		}

		// Steps the tweens that run between the last position and this one.
		void Play(float position) {
			foreach (KeyValuePair<float, Tween> item in items) {
				if (item.Key + item.Value.duration > lastPosition && item.Key <= position) {
					item.Value.Goto(Math.Min(position - item.Key, item.Value.duration));
				}
			}
			lastPosition = position;
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> tweens = new List<Tween>();

		public static Sequence Sequence() {
			Sequence sequence = new Sequence();
			tweens.Add(sequence);
			return sequence;
		}

		public static bool IsTweening(object target) {
			return tweens.Exists(tween => tween.target == target && tween.active);
		}

		internal static Tween To(object target, float duration, Func<Action<float>> setup) {
			Tween tween = new Tween { target = target, duration = duration, setup = setup };
			tweens.Add(tween);
			return tween;
		}

		internal static void Update(float deltaTime) {
			foreach (Tween tween in tweens.ToArray()) {
				if (tween.active) {
					tween.Step(deltaTime);
				}
			}
			tweens.RemoveAll(tween => !tween.active);
		}

		// Kills the target's tweens, or completes them; a tween that loops forever is left running.
		internal static void Kill(object target, bool complete) {
			foreach (Tween tween in tweens.ToArray()) {
				if (tween.target == target && tween.active && !(complete && tween.loops < 0)) {
					if (complete) {
						tween.Goto(tween.duration * Math.Max(tween.loops, 1));
					}
					tween.active = false;
				}
			}
		}
	}

	public static class ShortcutExtensions {
		static float Snap(float value, bool snapping) {
			return snapping ? (float)Math.Round(value) : value;
		}

		public static Tween DOMove(this Transform transform, Vector3 endValue, float duration) {
			return DOTween.To(transform, duration, () => { Vector3 start = transform.position; return e => transform.position = Vector3.LerpUnclamped(start, endValue, e); });
		}

		public static Tween DOMoveY(this Transform transform, float endValue, float duration) {
			return DOTween.To(transform, duration, () => { Vector3 start = transform.position; return e => transform.position = new Vector3(transform.position.x, start.y + (endValue - start.y) * e, transform.position.z); });
		}

		public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration) {
			return DOTween.To(transform, duration, () => { Vector3 start = transform.localPosition; return e => transform.localPosition = Vector3.LerpUnclamped(start, endValue, e); });
		}

		public static Tween DOScale(this Transform transform, Vector3 endValue, float duration) {
			return DOTween.To(transform, duration, () => { Vector3 start = transform.localScale; return e => transform.localScale = Vector3.LerpUnclamped(start, endValue, e); });
		}

		/// <summary>LocalAxisAdd turns by endValue about the local axes; Fast turns to endValue.</summary>
		public static Tween DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			if (mode == RotateMode.LocalAxisAdd) {
				return DOTween.To(transform, duration, () => { Quaternion start = transform.localRotation; return e => transform.localRotation = start * Quaternion.Euler(endValue * e); });
			}
			return DOTween.To(transform, duration, () => { Quaternion start = transform.rotation; return e => transform.rotation = Quaternion.SlerpUnclamped(start, Quaternion.Euler(endValue), e); });
		}

		public static Tween DOColor(this Camera camera, Color endValue, float duration) {
			return DOTween.To(camera, duration, () => { Color start = camera.backgroundColor; return e => camera.backgroundColor = Color.LerpUnclamped(start, endValue, e); });
		}

		public static Tween DOFade(this Image image, float endValue, float duration) {
			return DOTween.To(image, duration, () => { float start = image.color.a; return e => image.color = new Color(image.color.r, image.color.g, image.color.b, start + (endValue - start) * e); });
		}

		public static Tween DOFade(this CanvasGroup group, float endValue, float duration) {
			return DOTween.To(group, duration, () => { float start = group.alpha; return e => group.alpha = start + (endValue - start) * e; });
		}

		public static Tween DOAnchorPos(this RectTransform rect, Vector2 endValue, float duration, bool snapping = false) {
			return DOTween.To(rect, duration, () => { Vector2 start = rect.anchoredPosition; return e => { Vector2 v = Vector2.LerpUnclamped(start, endValue, e); rect.anchoredPosition = new Vector2(Snap(v.x, snapping), Snap(v.y, snapping)); }; });
		}

		public static Tween DOAnchorPosX(this RectTransform rect, float endValue, float duration, bool snapping = false) {
			return DOTween.To(rect, duration, () => { float start = rect.anchoredPosition.x; return e => rect.anchoredPosition = new Vector2(Snap(start + (endValue - start) * e, snapping), rect.anchoredPosition.y); });
		}

		public static Tween DOAnchorPosY(this RectTransform rect, float endValue, float duration, bool snapping = false) {
			return DOTween.To(rect, duration, () => { float start = rect.anchoredPosition.y; return e => rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, Snap(start + (endValue - start) * e, snapping)); });
		}

		public static Tween DOSizeDelta(this RectTransform rect, Vector2 endValue, float duration, bool snapping = false) {
			return DOTween.To(rect, duration, () => { Vector2 start = rect.sizeDelta; return e => { Vector2 v = Vector2.LerpUnclamped(start, endValue, e); rect.sizeDelta = new Vector2(Snap(v.x, snapping), Snap(v.y, snapping)); }; });
		}

		/// <summary>
		/// DOTween's DOKill takes an optional complete flag and returns how many tweens it killed;
		/// this one takes no flag and returns nothing.
		/// </summary>
		public static void DOKill(this Component target) {
			DOTween.Kill(target, false);
		}

		public static void DOComplete(this Component target) {
			DOTween.Kill(target, true);
		}
	}
}
