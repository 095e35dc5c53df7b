using UnityEngine;

/// <summary>
/// This script makes it possible to attach equipment to the specified bone on a 3D model.
/// Note that this script should be attached to the game object you want to be equipped,
/// such as a sword. It shouldn't be attached to the target itself.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to be on par with the attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again does nothing and returns the existing instance.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// The old instance is destroyed first. A null prefab just clears the point.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform childTransform = mChild.transform;
				childTransform.parent = t;
				// After parenting, the local transform is reset so the child sits exactly on the
				// point at unit scale.
				childTransform.localPosition = Vector3.zero;
				childTransform.localRotation = Quaternion.identity;
				childTransform.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
