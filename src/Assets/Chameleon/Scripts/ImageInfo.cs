/*
 * Serializable record of one picture tile: its number, name and repeat count.
 */
using System;
using UnityEngine;

[Serializable]
public class ImageInfo {
	public int tileNumber;
	public string tileName;
	public int repeatCount;
}
