/*
 * Serializable pair of a float b and an int l for Unity's serializer.
 */
#pragma warning disable 618
#pragma warning disable 414
using System.Linq.Expressions;
using System.Runtime;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class SaveBestClass
{
	public float b;
	public int l;
}
