/*
 * Serializable data holding a move speed and a Transform reference.
 */
using UnityEngine;
using System;

[Serializable]
public class CloudInfo
{
	public float moveSpeed;

	public Transform myTrans;
}
