using UnityEngine;

/// <summary>
/// Combat dialogue; the scripts only hold references to it.
/// </summary>
public class DialogueController : MonoBehaviour
{

}
