/*
 * A pickup that adds a Flag, registers with GameResetSystem and removes itself after 60 seconds if
 * nobody collects it. When a car body enters its trigger, that car gets a heart or a weapon
 * according to gameItemType, unless the car is destroyed, and the item then destroys itself.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
	[SerializeField]
	private GameItemType gameItemType;

	[SerializeField]
	private WeaponType weaponType;

	[SerializeField]
	private FlagType flagType;

	[SerializeField]
	private GameObject beHitEffect;

	[SerializeField]
	private AudioClip beHitSound;

	private bool beDestroy;

	public bool test;

	private void Start ()
	{
		gameObject.AddComponent<Flag>().Initialize(flagType, true, true);
		GameResetSystem.AddNewGameItem(this);
		Invoke("AutoDestroyObj", 60f);
	}
	
	private void OnTriggerEnter (Collider other)
	{
		// beDestroy blocks a second pickup if another collider enters before Destroy takes effect
		// at the end of the frame.
		if (!beDestroy)
		{
			switch (other.tag)
			{
			case "CarBody":
				Car car = other.attachedRigidbody.GetComponent<Car>();
				if (!car.beDestroy)
				{
					if (gameItemType == GameItemType.Heart)
					{
						other.attachedRigidbody.GetComponent<Car>().GetHeart();
					}
					else if (gameItemType == GameItemType.Weapon)
					{
						other.attachedRigidbody.GetComponent<Car>().GetWeapon(weaponType);
					}
					DestroyObj();
				}
				break;
			}
		}
	}
	
	private void BeHitEffect ()
	{
		AudioSource.PlayClipAtPoint(beHitSound, transform.position);
		Object.Instantiate(beHitEffect, transform.position, beHitEffect.transform.rotation);
	}

	public void DestroyObj ()
	{
		beDestroy = true;
		GetComponent<Flag>().RecycleFlagUI();
		Object.Destroy(gameObject);
	}
	
	private void Update ()
	{
		// Setting test plays the hit sound and effect and then removes the item on the next frame.
		if (test)
		{
			test = false;
			BeHitEffect();
			DestroyObj();
		}
	}

	private void AutoDestroyObj ()
	{
		if (gameObject)
		{
			GetComponent<Flag>().RecycleFlagUI();
			Object.Destroy(gameObject);
		}
	}
}
