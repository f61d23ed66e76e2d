/*
 * Jackpot popup that plays an open animation and sets the player's jackpot flag in the model.
 * After timeAnim it closes, clears the flag and fades out before deactivating.
 */
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools.Anims.AnimCore;
using SolreTec.Common.GameComponents.GameEvent.Popup;
using UnityEngine;

namespace RocketFootball.Animations
{
    public class FootballJackpotPopup : APlayerPopup
    {
        [SerializeField] private AxAnim openAnim;
        [SerializeField] private AxAnim closeAnim;
        [SerializeField] private float timeAnim;
        [SerializeField] private float timeDisable;
        [SerializeField] private UnityEngine.CanvasGroup alphaEffect;

        
        public override void Show(string title, string value, int playerIndex)
        {
            base.Show(title, value, playerIndex);
            openAnim.Play();
            Model.Set($"P{playerIndex}JackpotShow", true);
            // Alpha is reset to 1 because a previous show ends with the fade at 0.
            alphaEffect.alpha = 1f;
            Path = CPath.Create()
                .Wait(timeAnim)
                .Action(() =>
                {
                    closeAnim.Play();
                    Model.Set($"P{playerIndex}JackpotShow", false);
                    // The fade runs on its own path over 75% of timeDisable: with timeDisable 1 s,
                    // alpha reaches 0 at 0.75 s and the object is disabled at 1 s.
                    CreateNewPath(false).EasingLinear(timeDisable * 0.75f,1, 0, (f) => { alphaEffect.alpha = f; });
                })
                .Wait(timeDisable)
                .Action(() => { this.gameObject.SetActive(false); });
        }
    }
}
