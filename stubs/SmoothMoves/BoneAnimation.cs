// Stand-in for SmoothMoves' BoneAnimation, ColliderTriggerEvent, UserTriggerEvent and their delegates: the clip that plays, hidden bones, swapped textures; the art's triggers are fired by whoever drives a run.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public delegate void ColliderTriggerDelegate(ColliderTriggerEvent triggerEvent);
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

	public class ColliderTriggerEvent
	{
		public enum TRIGGER_TYPE { ENTER }
		public TRIGGER_TYPE triggerType;
		public string boneName;
		public Collider otherCollider;
	}

	public class UserTriggerEvent
	{
		public string boneName;
		public string tag;
	}

	public class BoneAnimation : MonoBehaviour
	{
		public readonly HashSet<string> hiddenBones = new HashSet<string>();
		// "atlas/texture" -> "new atlas/new texture"
		public readonly Dictionary<string, string> swappedTextures = new Dictionary<string, string>();
		public string clip;
		bool playing;
		ColliderTriggerDelegate colliderTriggers;
		UserTriggerDelegate userTriggers;

		// No art: a clip ends after its first frame.
		public void Play(string name) { clip = name; playing = true; }
		public bool IsPlaying(string name) { return playing && clip == name; }
		public void Stop() { playing = false; }
		void Update() { playing = false; }

		public Transform GetBoneTransform(string boneName)
		{
			Transform bone = transform.Find(boneName);
			if (bone == null)
			{
				bone = new GameObject(boneName).transform;
				bone.parent = transform;
				bone.localPosition = Vector3.zero;
			}
			return bone;
		}

		public void HideBone(string boneName, bool hide)
		{
			if (hide) hiddenBones.Add(boneName); else hiddenBones.Remove(boneName);
		}

		// Bones carry no textures here, so there is nothing to restore.
		public void RestoreBoneTexture(string boneName) { }

		public void SwapTexture(string atlas, string texture, string newAtlas, string newTexture)
		{
			swappedTextures[atlas + "/" + texture] = newAtlas + "/" + newTexture;
		}

		public void RegisterColliderTriggerDelegate(ColliderTriggerDelegate d) { colliderTriggers += d; }
		public void RegisterUserTriggerDelegate(UserTriggerDelegate d) { userTriggers += d; }

		// What the art would do: a bone's collider is entered by another collider.
		public void FireColliderTrigger(string boneName, Collider other)
		{
			if (colliderTriggers != null)
				colliderTriggers(new ColliderTriggerEvent { triggerType = ColliderTriggerEvent.TRIGGER_TYPE.ENTER, boneName = boneName, otherCollider = other });
		}

		// What the art would do: a clip reaches a user trigger.
		public void FireUserTrigger(string boneName, string tag)
		{
			if (userTriggers != null)
				userTriggers(new UserTriggerEvent { boneName = boneName, tag = tag });
		}
	}
}
