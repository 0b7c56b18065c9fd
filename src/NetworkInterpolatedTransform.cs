using UnityEngine;

/// <summary>
/// Observed by a NetworkView: the owner sends its position and rotation, and the other peers move
/// their copy toward the last state received. Once the copy has caught up and no newer state has
/// come, shouldExtrapolate is set so the caller moves the copy on by itself.
/// </summary>
[System.Serializable]
public class NetworkInterpolatedTransform : MonoBehaviour {
	
	/// <summary>
	/// Seconds the copy takes to reach a state after it arrives.
	/// </summary>
	public	float		interpolationTime = 0.1f;
	
	[System.NonSerialized]
	public	bool		shouldExtrapolate;
	
	private	Vector3		targetPosition;
	private	Quaternion	targetRotation;
	private	float		receivedAt;
	private	bool		hasState;
	
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;
		stream.Serialize(ref pos);
		stream.Serialize(ref rot);
		if (!stream.isWriting)
		{
			targetPosition = pos;
			targetRotation = rot;
			receivedAt = Time.realtimeSinceStartup;
			hasState = true;
			shouldExtrapolate = false;
		}
	}
	
	public virtual void Update()
	{
		if (networkView.isMine || !hasState || shouldExtrapolate)
			return;
		float left = interpolationTime - (Time.realtimeSinceStartup - receivedAt);
		if (left <= 0)
		{
			transform.position = targetPosition;
			transform.rotation = targetRotation;
			shouldExtrapolate = true;
			return;
		}
		float t = Mathf.Clamp01(Time.deltaTime / (left + Time.deltaTime));
		transform.position = Vector3.Lerp(transform.position, targetPosition, t);
		transform.rotation = targetRotation;
	}
}
