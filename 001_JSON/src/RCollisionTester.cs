/*
 * A bike's collision probe; BikeUpgrade switches it off on the opponent's bike.
 */
using UnityEngine;

public class RCollisionTester : MonoBehaviour
{
}
