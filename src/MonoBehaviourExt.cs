/*
 * An empty MonoBehaviour subclass that adds nothing to its base.
 */
using UnityEngine;

public class MonoBehaviourExt : MonoBehaviour
{
}
