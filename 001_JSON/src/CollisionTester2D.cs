/*
 * A bike's 2D collision probe; BikeUpgrade switches it off on the opponent's bike.
 */
using UnityEngine;

public class CollisionTester2D : MonoBehaviour
{
}
