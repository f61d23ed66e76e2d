using System;
using org.ElvoMex.Core.Settings;
using RocketFootball.Data;
using RocketGame;
using TMPro;
using UnityEngine;

namespace RocketFootball.Drop
{
    public class FootballDrop : AFootballDrop
    {
        [SerializeField] private TMP_Text _value;
        [SerializeField] private string _soundOnStart;

        public override float MoveTime => FootballCfg.TimeManFly;

        public void OnStart()
        {
            if (!string.IsNullOrEmpty(_soundOnStart))
            {
                Model.EventManager.Invoke("OnSoundManagerPlay", _soundOnStart);
            }
        }

        public override void SetValue(long num, string currency = null)
        {
            _value.text = GameUtils.GetFormattedValueString(num, currency);
        }

        public override void SetMove(Transform anchor, Action onEndMove)
        {
            PlayMoveAnim(anchor, null, onEndMove);
            Path.Action(() => onEndMove?.Invoke());
        }
    }
}
