/*
 * Plain serializable pair of a target object and a message name.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjMessage
{
	// Variáveis
	public GameObject	target;
	public String	message;
}
