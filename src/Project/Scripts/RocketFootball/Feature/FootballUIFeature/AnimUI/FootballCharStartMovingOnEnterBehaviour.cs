/*
 * Animator state behaviour that raises OnRocketFootballCharStartMoving through the model's event
 * manager each time its state is entered.
 */
using org.ElvoMex.Core.Settings;
using UnityEngine;

namespace RocketFootball.Animations
{
    public class FootballCharStartMovingOnEnterBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Model.EventManager.Invoke("OnRocketFootballCharStartMoving");
        }
    }
}
