using org.ElvoMex.Tools.Anims.AnimCore;
using org.ElvoMex.Tools.Lists;
using RocketGame;
using TMPro;
using UnityEngine;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketFootball.UI.Jp
{
        public class JackpotItemFootball : AListItem<PEventJackpot>
        {
                [SerializeField] private TMP_Text _name;
                [SerializeField] private TMP_Text _value;
                [SerializeField] private AxAnim _glowAnim;
                [SerializeField] private AxAnim _winAnim;

                public ulong JackpotId { get; private set; }

                public AxAnim GlowAnim => _glowAnim;

                public override void SetData(PEventJackpot jackpot)
                {
                        JackpotId = jackpot.JackpotId;
                        _name.text = jackpot.JackpotName;
                        _value.text = GameUtils.FormatValue((long)jackpot.Accumulate);
                }

                public void SetWin(long amount, long jackpotId)
                {
                        _value.text = GameUtils.FormatValue(amount);
                        _winAnim.Play();
                }
        }
}
