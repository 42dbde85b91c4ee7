/*
 * Declares a component type that has no fields and runs no code.
 */
using UnityEngine;

public class Trigger_BackLightController : MonoBehaviour
{
}
