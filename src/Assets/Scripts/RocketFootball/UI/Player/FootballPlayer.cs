/*
 * Replaces the win animation of a rocket player seat with a football version driven by the pilot
 * bet.
 */
using System;
using SolreTec;
using UnityEngine;
using SolreTec.Common.Internal.Middleware;
using RocketGame;
using RocketGame.Game;
using RocketGame.UI;
using RocketGame.UI.Players;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Translation;
using RocketFootball.UI.State;
using org.ElvoMex.Tools.Anims.AnimCore;
using SolreTec.Common.Tools.Indexing;

namespace RocketFootball.UI.Player
{
        public class FootballPlayer : RocketPlayer
        {
                protected override void ShowWinAnim()
                {
                        MwBet pilotBet = PilotBet;
                        // A bet that is null or not in Win status resets the seat to Ready, logs
                        // the bet's state and skips the animation.
                        if (pilotBet is not { Status: MwBetStatus.Win })
                        {
                                SetState(EPilotPlayerStateType.Ready, false);
                                Log.Error($"Player {Index} win event fail. " +
                                                 $"NULL={pilotBet == null}, Status={pilotBet?.Status}");
                                return;
                        }
                        
                        Model.EventManager.Invoke("OnSoundManagerPlay", "you_win");
                        SetState(EPilotPlayerStateType.Win, false);
                        _playerBalance.SetLocalBalanceBlock(true);
                        
                        tKf.text = Text.Get("app.values.format.kf",  new TextFormatValue(pilotBet.Kf));
                        
                        tWin.text = GameUtils.GetFormattedValueString(pilotBet.Win, Currency);
                        // The counter duration depends on the win amount. The same value times the
                        // balance counter and the wait before EndWinAnim, so EndWinAnim runs when
                        // the counter ends.
                        float timeTextAnim = RocketCfg.GetTimeCounterFromValue(pilotBet.Win);

                        // Timeline: StartWinAnim runs at 0.13 s, the model status becomes WinInfo
                        // at 1.13 s, the balance counter starts at 2.63 s, and EndWinAnim runs at
                        // 2.63 s plus timeTextAnim.
                        Path = CPath.Create().
                                Wait(0.13f).
                                Action(StartWinAnim).
                                Wait(1f)
                                .Action(() => Model.Set(CommonUtils.Field(Index, "Status"),
                                        EPilotPlayerStateType.WinInfo)).
                                Wait(1.5f).
                                Action(() => _playerBalance.AnimCounterBalance(timeTextAnim)).
                                Wait(timeTextAnim).Action(EndWinAnim);
                }
        }
}
