/*
 * Holds a display name for an airport object, empty by default.
 */
using UnityEngine;

public class AirportName : MonoBehaviour
{
	public string airportName=string.Empty;

}
