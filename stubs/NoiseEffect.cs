// Stand-in for the Standard Assets noise image effect: a MonoBehaviour that the renderer would draw with while enabled.
using UnityEngine;

public class NoiseEffect : MonoBehaviour
{
}
