// Plain stand-in of the camera blur image effect (a renderer's part): it holds the blur size it is set to.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public float blurSize;
}
