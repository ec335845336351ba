/*
 * A MonoBehaviour component with no fields or methods, so it adds no behaviour itself.
 */
using UnityEngine;

public class Preloader: MonoBehaviour
{
}
