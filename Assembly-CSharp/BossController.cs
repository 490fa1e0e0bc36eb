using UnityEngine;

/// <summary>
/// Holds only the boss's up mode, which moving platforms read to turn back when it is set.
/// </summary>
public class BossController : MonoBehaviour {

	public bool CheckUp;
}
