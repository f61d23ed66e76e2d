/*
 * Builds the jackpot bar from the jackpot list held in the model under "Jackpots". It orders the
 * list, moves global jackpots into the middle, refreshes the pooled item views, and shows or hides
 * the whole bar through the "JackpotPanelActive" model flag. OnGameEvent finds the item for a won
 * jackpot, plays its win and stamps _lockTime; for five seconds after that stamp, UpdateList still
 * shows the bar but skips refreshing the items, so the win display stays in place. While the bar
 * is enabled, a coroutine runs a glow wave forward and then back across the active items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalmeNo.Internal.Proto.Stellar;
using org.ElvoMex.Tools.Lists;
using UnityEngine;
using SolreTec;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Settings;
using Constants = org.ElvoMex.Tools.Constants;

namespace RocketFootball.UI.Jp
{
        public class JackpotBarFootball : ItemsListPoolReactive<JackpotItemFootball, PEventJackpot>
        {
                /// <summary>
                /// The empty centre spacer stays active only while the list has fewer items than
                /// this; with the default of 6, a list of five items shows it.
                /// </summary>
                [SerializeField] private int _itemsForDisableCenter = 6;
                /// <summary>
                /// Wait after each active item's glow in both passes of the wave.
                /// </summary>
                [SerializeField] private float _glowDelay = 0.3f;
                /// <summary>
                /// Pause between the forward pass and the backward pass.
                /// </summary>
                [SerializeField] private float _glowBetweenWaveBack = 0.3f;
                /// <summary>
                /// Pause after a full wave before the next one starts.
                /// </summary>
                [SerializeField] private float _glowPause = 1f;
                [SerializeField] private RectTransform _emptySpaceForCenter;

                /// <summary>
                /// When true, UpdateList moves global jackpots to the middle of the list.
                /// </summary>
                [SerializeField] private bool _setGlobalToCenter = true;

                public bool testCJP;
                
                protected override string Field => "Jackpots";

                /// <summary>
                /// Time of the last shown win. UpdateList skips item refreshes for five seconds
                /// after it. Its initial value of now would block the first five seconds, so
                /// StartThis moves it back.
                /// </summary>
                private DateTime _lockTime = DateTime.Now;

                /// <summary>
                /// Registers the enable and disable handlers, so the glow coroutine runs only while
                /// the bar is active.
                /// </summary>
                public JackpotBarFootball()
                {
                        AddEnable(OnEnableThis);
                        AddDisable(OnDisableThis);
                }
                
                protected override void StartThis()
                {
                        base.StartThis();
                        // Ten seconds in the past means the five second lock has already expired
                        // when the first update arrives.
                        _lockTime = DateTime.Now.Subtract(TimeSpan.FromSeconds(10));
                        AutoBind<PGameEvent>("OnGameEvent", OnGameEvent);
                }

                private void OnEnableThis()
                {
                        StartCoroutine(AnimGlow());
                }
        
                private void OnDisableThis()
                {
                        // Stops the glow loop. Each enable starts a new one, so only one loop runs
                        // at a time.
                        StopAllCoroutines();
                }
        
                protected override void UpdateList()
                {
                        List<PEventJackpot> newList =
                                Model.Get<List<PEventJackpot>>("Jackpots", null);
                        
                        // A missing or empty list hides the bar and sets JackpotPanelActive to
                        // false.
                        if (newList == null || newList.Count == 0)
                        {
                                Hide();
                                return;
                        }

                        // The list is sorted only if some Order is nonzero; otherwise the incoming
                        // order is kept. OrderBy is stable, so jackpots with equal Order keep
                        // their relative order.
                        if (newList.Any(j => j.Order != 0))
                        {

                                newList = newList.OrderBy(jp => jp.Order).ToList();       
                        }
                        
                        if (_setGlobalToCenter)
                        {
                                var global = newList.Where(j => j.JpType == PEventJackpotType.Global).ToList();
                                newList = newList.Where(j => j.JpType != PEventJackpotType.Global).ToList();
                                
                                // Example: non-global A,B,C,D,E gives startIndex 2, and globals
                                // G1,G2 are inserted at 2 and 3, giving A,B,G1,G2,C,D,E.
                                int startIndex = newList.Count / 2;
                                for (int i = 0; i < global.Count; i++)
                                {
                                        newList.Insert(startIndex + i, global[i]);
                                }
                        }
                        
                        // True within five seconds of the last win set in OnGameEvent.
                        bool dontUpdateUi = (DateTime.Now - _lockTime) < TimeSpan.FromSeconds(5);

                        // Runs before the lock check, so the bar can be shown again even while
                        // item refreshes are blocked.
                        if (GetListUI.Any(i => i.gameObject.activeSelf))
                        {
                                Show();       
                        }
                        
                        if (dontUpdateUi)
                        {
                                return;
                        }

                        // The flag is true when any jackpot has a nonzero MinBet.
                        Model.Set("MinBetPanelActive", newList.Any(i => i.MinBet != 0L));
                        
                        
                        RefreshList(newList);

                        if(_emptySpaceForCenter != null)
                        {
                                // A large index moves the spacer after all the item views.
                                _emptySpaceForCenter.SetSiblingIndex(999);
                                _emptySpaceForCenter.gameObject.SetActive(newList.Count < _itemsForDisableCenter);
                        }
                }

                public void Hide()
                {
                        // Deactivating the object also fires OnDisableThis, which stops the glow
                        // loop.
                        Model.Set("JackpotPanelActive", false);
                        gameObject.SetActive(false);
                }
        
                public void Show()
                {
                        Model.Set("JackpotPanelActive", true);
                        gameObject.SetActive(true);
                }

                protected virtual void OnGameEvent(PGameEvent ev)
                {
                        ulong jackpotId = 0;
                        long amount = 0;
                        PEventJackpot jackpot = null;

                        // A regular jackpot takes precedence when both fields are set. Only a
                        // global win plays the global sound, and any other event is ignored.
                        if (ev.Jackpot != null)
                        {
                                jackpotId = ev.Jackpot.Jackpot.JackpotId;
                                amount = ev.Jackpot.Amount;
                                jackpot = ev.Jackpot.Jackpot;
                        }

                        else if (ev.GlobalJackpot != null)
                        {
                                jackpotId = ev.GlobalJackpot.Jackpot.JackpotId;
                                amount = ev.GlobalJackpot.Amount;
                                jackpot = ev.GlobalJackpot.Jackpot;
                                
                                Model.EventManager.Invoke("OnSoundManagerPlay", "jackpot_global");
                        }
                        else
                        {
                                return;
                        }
                        
                        // Items are matched by JackpotId. When no item matches, an error is logged
                        // and the lock time is left unchanged.
                        JackpotItemFootball item = GetListUI.Find(i => i.JackpotId == jackpotId);
                        if (item == null)
                        {
                                Log.Error(string.Format("Jackpot with index {0} not found", jackpotId));
                        }
                        else
                        {
                                // The lock is stamped before SetWin, so list updates arriving in
                                // the next five seconds leave the win on screen.
                                _lockTime = DateTime.Now;
                                item.SetWin(amount, (long)jackpotId);
                                // A global win also sends the item's world position and the winner
                                // details with "OnJackpotStarNeedFly".
                                if (ev.GlobalJackpot != null)
                                {
                                        Model.EventManager.Invoke(
                                                "OnJackpotStarNeedFly",
                                                item.transform.position,
                                                jackpot,
                                                ev.GlobalJackpot.ShopName,
                                                ev.GlobalJackpot.ClientId,
                                                ev.GlobalJackpot.Amount);
                                }
                        }
                }

                /// <summary>
                /// Loops until stopped. The forward pass plays each active item's glow and waits
                /// _glowDelay. The backward pass runs only when more than one item is active.
                /// Inactive items cost no wait, but an active item without GlowAnim still does.
                /// With three active items and the defaults, one cycle is 0.9 + 0.3 + 0.9 + 1 = 3.1
                /// s. With no active items, the 0.3 s and 1 s waits still run each cycle.
                /// </summary>
                private IEnumerator AnimGlow()
                {
                        while (true)
                        {
                                for (var i = 0; i < GetListUI.Count; i++)
                                {
                                        if (GetListUI[i].GameObject.activeSelf)
                                        {
                                                if (GetListUI[i].GlowAnim != null)
                                                {
                                                        GetListUI[i].GlowAnim.Play();
                                                }

                                                yield return new WaitForSeconds(_glowDelay);
                                        }
                                }

                                yield return new WaitForSeconds(_glowBetweenWaveBack);

                                if (GetListUI.Count(obj => obj.GameObject.activeSelf) > 1)
                                {
                                        for (var i = GetListUI.Count - 1; i >= 0; i--)
                                        {
                                                if (GetListUI[i].GameObject.activeSelf)
                                                {
                                                        if (GetListUI[i].GlowAnim != null)
                                                        {
                                                                GetListUI[i].GlowAnim.Play();
                                                        }

                                                        yield return new WaitForSeconds(_glowDelay);
                                                }
                                        }
                                }

                                yield return new WaitForSeconds(_glowPause);
                        }
                }

        }
}
