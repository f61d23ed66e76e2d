/*
 * Per-player popup shown while that player's indexed NewBallShow flag is true and hidden when it
 * turns false. Bind and Unbind pair the subscriptions to that flag and to ActivePlayerIndexes,
 * whose changes rescale the popup. Show activates the object and sets the animator's Show bool.
 * Hide plays an optional sound, clears the bool and deactivates the object after _timeDisable. The
 * title text is set once at Awake from a translation key.
 */
using System;
using System.Collections.Generic;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Translation;
using org.ElvoMex.Tools;
using SolreTec;
using SolreTec.Common.Tools.Indexing;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace RocketFootball.Animations
{
    public class FootballPlayerBallPopupAnimator : AIndexedBinder
    {
        [SerializeField] protected TMP_Text _titleText;
        [SerializeField] Animator _animator;
        [SerializeField] float _timeAnim;
        [SerializeField] float _timeDisable;

        [Space]
        [SerializeField] string _soundOnStop;

        [Space]
        [SerializeField] float _scaleMinimum = 0.6885f;
        [SerializeField] float _scaleMaximum = 0.81f;

        
        private static readonly int s_Show = Animator.StringToHash("Show");

        private const string TITLE_TEXT = "app.rocket_football.cashier";


        public FootballPlayerBallPopupAnimator()
        {
            AddAwake(AwakeThis);
        }
        
        private void AwakeThis()
        {
            _titleText.text = Text.Get(TITLE_TEXT);
        }

        protected override void Bind()
        {
            // Index.Field ties the watched field name to this binder's index, so each instance
            // follows its own player's flag.
            Model.EventManager.Bind<bool>(Constants.OnChanged(Index.Field("NewBallShow")), OnNewBallShowChanged);
            Model.EventManager.Bind(Constants.OnChanged("ActivePlayerIndexes"), OnActivePlayersChanged);
        }

        protected override void Unbind()
        {
            Model.EventManager.UnBind<bool>(Constants.OnChanged(Index.Field("NewBallShow")), OnNewBallShowChanged);
            Model.EventManager.UnBind(Constants.OnChanged("ActivePlayerIndexes"), OnActivePlayersChanged);
        }
        
        private void OnNewBallShowChanged(bool value)
        {
            if (value)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void Show()
        {
            // Path is cleared before reactivating, since a Hide sequence may still be held in it.
            Path = null;
            transform.localScale = GetScaleFactor();
            gameObject.SetActive(true);
            _animator.SetBool(s_Show, true);
        }

        public void Hide()
        {
            // Waiting _timeDisable gives the animator's hide transition time to play before the
            // object is turned off.
            Path = CPath.Create()
                .Action(() =>
                {
                    if (!string.IsNullOrEmpty(_soundOnStop))
                    {
                        Model.EventManager.Invoke("OnSoundManagerPlay", _soundOnStop);
                    }

                    _animator.SetBool(s_Show, false);
                })
                .Wait(_timeDisable)
                .Action(() =>
                {
                    gameObject.SetActive(false);
                });
        }
        
        private void OnActivePlayersChanged()
        {
            transform.localScale = GetScaleFactor();
        }
        
        private Vector3 GetScaleFactor()
        {
            // Takes the smallest of PlayersCount (default 5), MaxPlayerCount (default 8) and the
            // number of active indexes (0 when unset).
            var minPlayerCount = Mathf.Min(
                Model.GetInt("PlayersCount", 5) 
                , Model.GetInt("MaxPlayerCount", 8) 
                , Model.Get("ActivePlayerIndexes", new List<int>()).Count);
            
            // Fewer players give a larger popup: 5 or less, including 0, gives _scaleMaximum 0.81,
            // and 8 gives 0.6885. A count of 7 gives 0.6885 + 0.1215 / 3 = 0.729.
            return Vector3.one * Mathf.Lerp(_scaleMinimum, _scaleMaximum, Mathf.InverseLerp(8f, 5f, minPlayerCount));
        }
        
    }
}
