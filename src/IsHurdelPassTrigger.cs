/*
 * Raises the shared static isHurdelPassCollide on any entry; Horse_Run.Update counts it and clears
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class IsHurdelPassTrigger : MonoBehaviour
{
	[NonSerialized]
	public static bool isHurdelPassCollide;

	public IsHurdelPassTrigger()
	{
	}

	public virtual void Start()
	{
		isHurdelPassCollide = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		isHurdelPassCollide = true;
	}
}
