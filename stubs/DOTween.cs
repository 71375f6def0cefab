// Small working replacement for DOTween (DG.Tweening), not DOTween itself: tweens that advance with the
// engine's frames, the linear ease, loops, and the one shortcut the scripts use. Written from their calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public enum RotateMode { LocalAxisAdd }

	public enum LoopType { Incremental }

	public class Tween
	{
		internal static readonly List<Tween> running = new List<Tween>();

		readonly float duration;
		readonly Action<float, float> apply;
		readonly UnityEngine.Object target;
		float position;
		internal int loops = 1;
		internal bool playing = true;

		/// <summary>apply moves the target from one time position to another; positions grow across loops.</summary>
		internal Tween(UnityEngine.Object target, float duration, Action<float, float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			running.Add(this);
		}

		public bool IsPlaying() => playing;
		public float Duration() => duration;
		internal bool complete => loops >= 0 && position >= duration * loops;

		/// <summary>The time position across loops; setting it moves the target there, playing or not.</summary>
		public float fullPosition
		{
			get => position;
			set
			{
				float to = loops < 0 ? value : Mathf.Clamp(value, 0, duration * loops);
				apply(position, to);
				position = to;
				if (complete)
					playing = false;
			}
		}

		internal static void StepAll(float deltaTime)
		{
			running.RemoveAll(t => t.target == null);
			foreach (var t in running.Where(t => t.playing).ToArray())
				t.fullPosition += deltaTime;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>LocalAxisAdd: turns about the local axes by endValue degrees every duration seconds.</summary>
		public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
			new Tween(target, duration, (from, to) => target.rotation = target.rotation * Quaternion.Euler(endValue * ((to - from) / duration)));
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Linear is the one ease here, and every tween's.</summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

		/// <summary>-1 loops for ever; Incremental, the one loop type here, goes on from where the last loop ended.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			return t;
		}
	}
}
