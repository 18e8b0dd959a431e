// Stand-in for the bl_MiniMap asset: it holds the target that it follows; no map is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject Target;
}
