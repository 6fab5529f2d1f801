// Stand-in for the wet road's reflection renderer (ReflectionFx): it draws nothing and keeps whether it is on.
using UnityEngine;

public class ReflectionFx : MonoBehaviour
{
    public bool isActive;
}
