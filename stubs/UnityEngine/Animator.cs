// Stand-ins for the Unity engine's Animator, AnimationInfo, AnimationClip and RuntimeAnimatorController,
// which are not on this machine and are not rebuilt. No animation is evaluated: the Animator keeps the
// state played last, and its clip is looked up by the state's name.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public struct AnimationInfo
	{
		public AnimationClip clip;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		private string stateName;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			this.stateName = stateName;
		}

		/// <summary>
		/// The clip of the state played last, or none where the controller has no clip of that name.
		/// </summary>
		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			if (runtimeAnimatorController != null)
			{
				foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
				{
					if (clip.name == stateName)
						return new AnimationInfo[] { new AnimationInfo { clip = clip } };
				}
			}
			return new AnimationInfo[0];
		}
	}
}
