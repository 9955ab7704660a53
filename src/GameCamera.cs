/*
 * Follows the object tagged Player, found by polling every 0.1 s after Active, and widens the
 * orthographic view as that object speeds up. Each physics step places the camera ahead of the
 * player along its facing, or right on it when oldEffect is set, with the height kept at zero or
 * above. LateUpdate eases the blur size toward 3 while the blur is open.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	[SerializeField]
	private Blur blur;
	
	[HideInInspector]
	public Transform player;

	private Transform myTransform;

	[SerializeField]
	private Transform audioListener;

	private Vector3 oldPosition;

	public float size = 18f;

	[SerializeField]
	private float minSize = 18f;

	[SerializeField]
	private float maxSize = 36f;

	[SerializeField]
	private float followSpeed = 1f;

	[SerializeField]
	private Camera myCamera;

	private Rigidbody playerRig;

	private int kmh;

	private Vector3 targetPosition;

	private bool blurStart;

	public bool oldEffect;

	private void Awake ()
	{
		myTransform = transform;
	}
	
	public void Active ()
	{
		SetMinSize(18f);
		InvokeRepeating("FindPlayer", 0.1f, 0.1f);
	}
	
	public void Reset ()
	{
		myCamera.orthographicSize = 18f;
	}
	
	private void FindPlayer ()
	{
		GameObject playerObject = GameObject.FindWithTag("Player");
		if (playerObject != null)
		{
			player = playerObject.transform;
			oldPosition = player.position;
			CancelInvoke("FindPlayer");
		}
	}
	
	private void FollowPlayer ()
	{
		if (!oldEffect)
		{
			// The look-ahead is 0.31 units per km/h, so at 100 km/h the target sits 31 units in
			// front of the player.
			targetPosition = player.position + player.forward * kmh * 0.31f;
			targetPosition.y = (targetPosition.y < 0f) ? 0f : targetPosition.y;
			myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, Time.deltaTime * followSpeed);
		}
		else
		{
			targetPosition = player.position;
			targetPosition.y = (targetPosition.y < 0f) ? 0f : targetPosition.y;
			myTransform.position = targetPosition;
		}
		audioListener.position = player.position;
		CalculateSpeed();
	}

	private void FixedUpdate ()
	{
		if (player != null)
		{
			FollowPlayer();
		}
	}

	private void LateUpdate ()
	{
		if (blurStart)
		{
			blur.blurSize = Mathf.Lerp(blur.blurSize, 3f, Time.deltaTime * 3f);
		}
	}
	
	private void CalculateSpeed ()
	{
		float stepsPerSecond = 1f / Time.deltaTime;
		float metresPerSecond = (oldPosition - player.position).magnitude * stepsPerSecond;
		// Inside FixedUpdate, deltaTime is the fixed step, so the distance over one step times
		// steps per second gives metres per second, and times 3.6 gives km/h.
		kmh = (int)(metresPerSecond * 3.6f);
		oldPosition = player.position;
		// Size grows linearly with speed: with minSize 18, 60 km/h gives 27 and 120 km/h gives 36,
		// and the result is then clamped between minSize and maxSize.
		size = minSize / 120f * kmh + minSize;
		size = (size > maxSize) ? maxSize : ((size < minSize) ? minSize : size);
		myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, size, Time.deltaTime);
	}
	
	public void OpenBlur ()
	{
		blur.blurSize = 0f;
		blur.enabled = true;
		blurStart = true;
	}
	
	public void CloseBlur ()
	{
		blur.blurSize = 0f;
		blur.enabled = false;
		blurStart = false;
	}
	
	public void SetPosition (Vector3 position)
	{
		myTransform.position = position;
	}
	
	public void SetMinSize (float _minSize)
	{
		minSize = _minSize;
	}
}
