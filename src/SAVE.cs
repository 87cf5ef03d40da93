/*
 * Serializable container holding one float, zero after construction.
 */
using UnityEngine;
 
[System.Serializable]
public class SAVE {
 
	public float temp_MINES_BEST_TIME;
 
  	public SAVE()
	{}
}
