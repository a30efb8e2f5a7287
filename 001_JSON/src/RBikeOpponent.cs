/*
 * The opponent's bike in a multiplayer race: dresses its rider as a menu bike does; DemoGUI moves it.
 */
using UnityEngine;

public class RBikeOpponent : RBike_Upgrade
{
}
