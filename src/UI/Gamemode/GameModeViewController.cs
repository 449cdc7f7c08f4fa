/*
 * Game mode selection panel using the base fading show and hide.
 */
using UnityEngine;

namespace UI.Gamemode
{
    public class GameModeViewController : BaseViewController
    {

    }
}
