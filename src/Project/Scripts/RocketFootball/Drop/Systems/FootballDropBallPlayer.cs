using org.ElvoMex.Core.Settings;
using RocketFootball.Data;
using SolreTec;
using UnityEngine;

namespace RocketFootball.Drop
{
    public class FootballDropBallPlayer : AFootballDrop
    {
        [SerializeField] private string _soundOnStart;

        private int _playerIndex;
        private Transform _anchor;

        public override float MoveTime => FootballCfg.TimeBallFly;

        public void SetPlayerIndex(int playerIndex)
        {
            _playerIndex = playerIndex;
        }

        public void PlayMove()
        {
            _anchor = Model.Get<Transform>(_playerIndex.Field("BallAnchor"));
            if (!_anchor)
            {
                Destroy(gameObject);
                return;
            }

            PlayMoveAnim(_anchor, null, null);
            Path.Action(() => Destroy(gameObject));
        }

        public void OnStart()
        {
            if (_anchor && !string.IsNullOrEmpty(_soundOnStart))
            {
                Model.EventManager.Invoke("OnSoundManagerPlay", _soundOnStart);
            }
        }
    }
}
