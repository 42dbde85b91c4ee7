/*
 * Moves the object's local y position along a sin, cos or absolute-tan curve whose phase advances
 * by v_Trigonometric.x per second and whose amplitude is v_Trigonometric.y. Unlike BulletBase it
 * sets position directly rather than velocity, while StopObject and Resume still save and restore
 * the Rigidbody2D's velocity and gravity and gate Update through isStopUI.
 */
using UnityEngine;

public class TrigonometricMove : MonoBehaviour, StopInterface
{
	public bool isStopUI;

	[Header("삼각함수 관련")]
	public Vector2 v_Trigonometric;
	private float f_TrigoDurationChecker;
	private float ypos;

	private Rigidbody2D mRigidBody;

	[System.Serializable]
	public enum TrigonometricType
	{
		e_Sin,
		e_Cos,
		e_Tan
	}
	public TrigonometricType e_type;

	public Rigidbody2D _Rigidbody
	{
		get
		{
			if (mRigidBody == null)
			{
				mRigidBody = GetComponent<Rigidbody2D>();
			}

			return mRigidBody;
		}
	}
	private Vector2 oldVelocity;
	private float oldGravityScale;

	public Vector2 _Velocity
	{
		get
		{
			return _Rigidbody.velocity;
		}
		set
		{
			_Rigidbody.velocity = value;
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{
		// Restarts the curve at phase 0 each time the object is enabled.
		f_TrigoDurationChecker = 0;
	}

	// Update is called once per frame
	void Update()
	{
		if (!isStopUI)
		{
			switch (e_type)
			{
				case TrigonometricType.e_Sin:
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					ypos = Mathf.Sin(f_TrigoDurationChecker) * v_Trigonometric.y;

					Debug.Log(ypos);
					// Multiplying by transform.up.y mirrors the curve when the object is turned
					// upside down; example: with x 2 and y 0.5, the phase reaches pi/2 after about
					// 0.785 s, placing y at 0.5.
					transform.localPosition = new Vector2(transform.localPosition.x, transform.up.y * ypos);
					break;
				case TrigonometricType.e_Cos:
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					ypos = Mathf.Cos(f_TrigoDurationChecker) * v_Trigonometric.y;
					transform.localPosition = new Vector2(transform.localPosition.x, transform.up.y * ypos);

					break;
				case TrigonometricType.e_Tan:
					f_TrigoDurationChecker += Time.deltaTime * v_Trigonometric.x;
					ypos = Mathf.Abs(Mathf.Tan(f_TrigoDurationChecker) * v_Trigonometric.y);
					transform.localPosition = new Vector2(transform.localPosition.x, transform.up.y * ypos);

					break;
			}
		}
	}
	public void SetStopInterFace()
	{
		Singleton<StopManager>.Instance.AddStopInterface(this);
	}
	/// <summary>
	/// Set to 0 while stopped and back to 1 by Resume.
	/// </summary>
	public int stoptime = 1;
	public void StopObject()
	{

		isStopUI = true;
		oldVelocity = new Vector2(_Velocity.x, _Velocity.y);
		_Velocity = Vector2.zero;
		oldGravityScale = _Rigidbody.gravityScale;
		_Rigidbody.gravityScale = 0f;
		stoptime = 0;
	}
	public void Resume()
	{

		isStopUI = false;
		if (oldVelocity != Vector2.zero)
		{
			_Velocity = oldVelocity;
		}
		_Rigidbody.gravityScale = oldGravityScale;
		stoptime = 1;
	}
}
