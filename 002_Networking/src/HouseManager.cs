/*
 * A Unity component with no fields or methods of its own.
 */
using UnityEngine;
using renbeMex.iPet.ConfigSchema;
using JsonFx.Json;

public class HouseManager : MonoBehaviour
{

}
