/*
 * Exposes OpenLeaderBoard, whose body is empty.
 */
using UnityEngine;

public class OpenWindowButton : MonoBehaviour
{
	public void OpenLeaderBoard()
	{
	}
}
