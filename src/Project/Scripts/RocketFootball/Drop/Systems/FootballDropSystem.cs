/*
 * Turns drop events into short-lived animated figures drawn by the overlay camera.
 * FootballDropSystem listens for player drops, queued bot drops and ball drops. For each one it
 * projects the 3D drop point into overlay space, rents a figure from one of its pools and sets its
 * value, skin and scale. The figure goes back to its pool when its move callback fires.
 * FootballDropPlayer and FootballDropLinearPlayer build each figure's timeline on a CPath: fly to
 * the target anchor, hold there while coins play, shrink, then call the end callback. Bot drops
 * wait in a queue and are released one at a time with a short gap, and only while the round is in
 * Play.
 */
using System;
using System.Collections.Generic;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Tools;
using org.ElvoMex.Tools.Anims.AnimCore;
using RocketFootball.Data;
using RocketFootball.ObjectPool;
using RocketGame.Game;
using RocketGame.UI.Players;
using RocketGame.UI.State;
using SolreTec.Common.GameComponents.Colors;
using SolreTec.Common.GameComponents.GameEvent;
using ZalmeNo.Internal.Proto.Stellar;
using UnityEngine;
using UnityEngine.UI;
using AnimCurve = UnityEngine.AnimationCurve;

namespace RocketFootball.Drop
{
    /// <summary>
    /// Variant whose flight is a straight line shaped by _flyPosCurve, with its hold time derived
    /// from the serialized _timeManFly and _timeManStay.
    /// </summary>
    public class FootballDropLinearPlayer : FootballDropPlayer
    {
        [SerializeField] private RocketFootball.Animations.AxScriptableAnimChangeable _scaleOnStartAnim;
        [SerializeField] private AnimCurve _flyPosCurve;
        [Space]
        [SerializeField] protected float _timeManFly = 1.25f;
        [SerializeField] protected float _timeManStay = 1.5f;

        /// <summary>
        /// Distance in world units that takes exactly MoveTime to cover; longer flights take
        /// proportionally longer until capped.
        /// </summary>
        private const float MOVE_TIME_DIFF = 4.0f;
        private const float SCALE_ANIM_TIME_MULT = 1.05f;
        
        protected override void PlayMoveAnim(Transform anchor, Transform bezier, Action onEndMove)
        {
            // The start point is captured once, offset by offsetY along world up, so the lerp
            // below keeps a fixed origin while transform.position changes every frame.
            var currentPos = transform.position + Vector3.up * offsetY;
            var anchorPos = anchor.position;

            // Flight time scales with distance and is capped. With MoveTime 0.65, a 4-unit flight
            // takes 0.65 s and a 2-unit flight 0.325 s. An 8-unit flight would take 1.3 s but is
            // clamped to TimeManFlyMax, 0.95 s.
            var moveTime = Mathf.Min(MoveTime * ((anchorPos - currentPos).magnitude / MOVE_TIME_DIFF), FootballCfg.TimeManFlyMax);

            // TimeAnim is set before Play so the scale-in runs 5% longer than the flight, e.g. a
            // 0.65 s flight gives 0.6825 s.
            var cfg = _scaleOnStartAnim.CFG;
            cfg.TimeAnim = moveTime * SCALE_ANIM_TIME_MULT;
            _scaleOnStartAnim.Play();

            // The timeline snaps to the start and spins, then flies and starts the coins. It holds
            // at the anchor for 0.30 + 1.5 + 1.25 × 0.216 = 2.07 s with the defaults, re-reading
            // anchor.position each frame. Then it shrinks to zero over 0.8 s, waits 2 s and calls
            // onEndMove.
            Path = CPath.Create()
                // начальная позиция
                .Action(() =>
                {
                    transform.position = currentPos;
                    rotateAnim.Play();
                })
                //Move
                .EasingLinear(moveTime, 0f, 1f, progress =>
                {
                    // Vector3.Lerp clamps the curve value to 0..1, so curve keys beyond those
                    // bounds hold at the ends instead of overshooting.
                    var p = _flyPosCurve.Evaluate(progress);
                    transform.position = Vector3.Lerp(currentPos, anchorPos, p);
                })
                .Action(() =>
                {
                    animWinIdle.Play();
                    Model.EventManager.Invoke("OnSoundManagerPlay", "cup_gold_coins");
                    _coinsEffect.Play();
                })
                .EasingLinear(0.30f + _timeManStay + _timeManFly * 0.216f, 0f, 1f, f => { transform.position = anchor.position; })
                .EasingLinear(0.8f, 1f, 0f, f =>
                {
                    // The tween runs from 1 to 0, so f is the scale directly.
                    scaledObj.localScale = new Vector3(f, f, f);
                })
                .Wait(2f)
                .Action(() =>
                {
                    // Runs only after the shrink and the 2 s wait, so a pool return in this
                    // callback happens once the figure is already invisible.
                    onEndMove?.Invoke();
                });
        }
    }

    /// <summary>
    /// Drop figure for a player win: shows the amount and the player's icon, and appends a hold and
    /// shrink phase to the base move.
    /// </summary>
    public class FootballDropPlayer : AFootballDrop
    {
        //time to spawn
        public override float MoveTime => FootballCfg.TimeManFly;
        
        [SerializeField] protected RocketTextAnimCounterMP tWin;
        [SerializeField] protected Image playerIcon;
        [SerializeField] protected PlayerColorSpriteCollection colors;
        [SerializeField] protected Transform scaledObj;
        [SerializeField] protected Transform bezierR;
        [SerializeField] protected Transform bezierL;
        [SerializeField] protected AxAnim animWinIdle;
        
        [SerializeField] protected int footballSkinIndex = 1;

        [SerializeField] protected ParticleSystem _coinsEffect;

        
        public void OnStart()
        {
            Model.EventManager.Invoke("OnSoundManagerPlay", "cup_gold");
        }

        /// <summary>
        /// The sprite is picked from the colour collection by player index, the same index
        /// FootballDropSystem uses to find the anchor.
        /// </summary>
        public void SetSkin(int playerIndex)
        {
            playerIcon.sprite = colors.GetSprite(playerIndex);
        }

        public override void SetMove(Transform anchor, Action onEndMove)
        {
            // bezierL is passed when the anchor's x is greater than this figure's x; otherwise,
            // including equal x, bezierR is passed.
            PlayMoveAnim(anchor, anchor.position.x > transform.position.x ? bezierL : bezierR, onEndMove);
        }
        
        public override void SetValue(long num, string currency = null)
        {
            // The counter is first set straight to the won amount. After 2.15 s, a second call
            // passes the FootballCfg counter time (0.5) and a value of 0.
            tWin.SetTextAnim(0, num, currency, 0f);
            CreateNewPath(false)
                .Wait(2.15f)
                .Action(() =>
                {
                    tWin.SetTextAnim(FootballCfg.GetTimeCounterFromValue(num), 0L, null, 0f);
                });
        }
        

        protected override void PlayMoveAnim(Transform anchor, Transform bezier, Action onEndMove)
        {
            base.PlayMoveAnim(anchor, bezier, onEndMove);
            // These steps are appended to Path after the base call, so they run after whatever the
            // base queues. The figure holds at the anchor for a fixed 1.9404 s, then shrinks over
            // 0.8 s and waits 0.5 s before onEndMove.
            Path
                .Action(() =>
                {
                    animWinIdle.Play();
                    Model.EventManager.Invoke("OnSoundManagerPlay", "cup_gold_coins");
                    _coinsEffect.Play();
                })
                .EasingLinear(1.9403999f, 0f, 1f, f => { transform.position = anchor.position; })
                .EasingLinear(0.8f, 1f, 0f, f =>
                {
                    scaledObj.localScale = new Vector3(f, f, f);
                    // As f falls from 1 to 0, Lerp(1, 0, f) rises from 0 to 1, so the figure sinks
                    // one unit below the anchor while it shrinks.
                    transform.position = anchor.position - Vector3.up * Mathf.Lerp(1, 0, f);
                })
                .Wait(0.5f)
                .Action(() =>
                {
                    onEndMove?.Invoke();
                });
        }
    }

    public class FootballDropSystem : ARocketStateBehaviour
    {
        [SerializeField] private Camera _3dCamera;
        [SerializeField] private Camera _overlayCamera;
        [SerializeField] private FootballDrop _botSkin;
        [SerializeField] private FootballDropPlayer _playerSkin;
        [SerializeField] private FootballDropBallPlayer _playerBallDrop;
        [SerializeField] private Transform _manPlayerContainer;
        [SerializeField] private Transform _manContainer;
        [SerializeField] private Transform _manDropPoint;
        [SerializeField] private Transform _anchorOtherDrops;
        
        /// <summary>
        /// Gap in seconds between consecutive queued bot drops; ApplySpawn releases at most one
        /// drop per gap.
        /// </summary>
        [SerializeField] private float _delaySpawn = 0.05f;
        [SerializeField] private float _scaleMinimum = 0.8f;
        
        /// <summary>
        /// In lose state, the drop point's local x and z are zeroed before converting through its
        /// parent, so drops start from the parent's centre line at the point's height. Otherwise
        /// the point's own world position is used.
        /// </summary>
        private Vector3 BallWorldPos => _isLoseState ? 
            _manDropPoint.parent.TransformPoint(_manDropPoint.localPosition.SetX(0f).SetZ(0f)) :
            _manDropPoint.position;

        /// <summary>
        /// True from a bot spawn until its _delaySpawn wait ends; while set, ApplySpawn does
        /// nothing.
        /// </summary>
        private bool _delay;
        
        private Queue<DropData> _queue = new Queue<DropData>();
        
        private GameObjectPool<FootballDrop> _botDropPool;
        private GameObjectPool<FootballDropPlayer> _playerDropPool;
        private GameObjectPool<FootballDropBallPlayer> _playerBallsPool;

        private bool _isLoseState;

        //construct prop
        public FootballDropSystem()
        {
            // Pool setup is handed to the base's AddAwake hook rather than done here, since it
            // needs the serialized prefab fields.
            AddAwake(AwakeThis);
        }

        //construct metod for props
        private void AwakeThis()
        {
            // Bot drops and player drops have separate pools and parents, so each is rented and
            // returned independently.
            _botDropPool = new GameObjectPool<FootballDrop>(_botSkin, _manContainer);
            _botDropPool.PreloadAsync(4, 4);
            
            _playerDropPool = new GameObjectPool<FootballDropPlayer>(_playerSkin, _manPlayerContainer);
            _playerDropPool.PreloadAsync(4, 4);
            
            _playerBallsPool = new GameObjectPool<FootballDropBallPlayer>(_playerBallDrop, _manPlayerContainer);
            _playerBallsPool.PreloadAsync(2, 2);
        }
        //BindOnStart
        protected override void BindOnStart()
        {
            base.BindOnStart();
            // The two drop events order their string arguments differently: OnManDropPlayer sends
            // take name then currency, while OnManDropEvent sends currency then take name.
            this.AutoBind<long, string, string, int>("OnManDropPlayer", OnManDropPlayer);
            this.AutoBind<long, string, string>("OnManDropEvent", OnManDropEvent);
            this.AutoBind<int>("OnBallDrop", OnBallDrop);
        }
        
        //OnManDropPlayer metod
        private void OnManDropPlayer(long value, string takeName, string cur, int playerIndex)
        {
            // The anchor is looked up by name, e.g. player 3 uses "P3BallAnchor"; when none is
            // found the drop is skipped and nothing is rented.
            var manAnchor = Model.Get<Transform>($"P{playerIndex}BallAnchor");
            if (!manAnchor)
            {
                return;
            }

            // The point is projected to screen space by the 3D camera and back out through the
            // overlay camera. The screen z, the distance from the 3D camera, is reused as the
            // overlay depth.
            var worldPos = _3dCamera.WorldToScreenPoint(BallWorldPos);
            var localPos = _overlayCamera.ScreenToWorldPoint(worldPos);

            var newManPlayer = _playerDropPool.Rent();
            var tr = newManPlayer.transform;
            tr.position = localPos;
            tr.rotation = Quaternion.identity;
            tr.localScale = GetScaleFactor();
            
            newManPlayer.SetValue(value, cur);
            newManPlayer.SetSkin(playerIndex);
            // The end callback returns the figure to the same pool it was rented from.
            newManPlayer.SetMove(manAnchor, () =>
            {
                _playerDropPool.Return(newManPlayer);
            });
            newManPlayer.OnStart();
        }
        
        private void OnManDropEvent(long value, string cur, string takeName)
        {
            // Bot drops are queued rather than spawned at once, so a burst of events is spread out
            // by _delaySpawn.
            _queue.Enqueue(new DropData()
            {
                Value = value,
                Cur = cur
            });
            ApplySpawn();
        }

        private void ApplySpawn()
        {
            if ((_delay) || (_queue.Count <= 0))
            {
                return;
            }

            // Outside Play the drop stays queued and the chain stops. It resumes only when a later
            // OnManDropEvent calls ApplySpawn, since the status setters here do not call it. A
            // null StateCurrent is treated as allowed.
            if (StateCurrent != null && StateCurrent.Status != PEventGameState.Play)
            {
                return;
            }

            // The gate closes before spawning, so an event arriving during this call only
            // enqueues.
            _delay = true;
         
            var drop = _queue.Dequeue();

            var worldPos = _3dCamera.WorldToScreenPoint(BallWorldPos);
            var localPos = _overlayCamera.ScreenToWorldPoint(worldPos);

            var newMan = _botDropPool.Rent();
            var tr = newMan.transform;
            tr.position = localPos;
            tr.rotation = Quaternion.identity;
            tr.localScale = GetScaleFactor();
            
            newMan.SetValue(drop.Value, drop.Cur);
            newMan.SetMove(_anchorOtherDrops, () =>
            {
                _botDropPool.Return(newMan);
            });
            newMan.OnStart();
            
            Log.Debug($"<color=red>Drop value:</color> {drop.Value} {drop.Cur}");
                
            
            // After _delaySpawn the gate reopens and ApplySpawn calls itself for the next drop.
            // With the default delay, three events in one frame spawn at 0, 0.05 and 0.10 s.
            Path = CPath.Create()
                .Wait(_delaySpawn)
                .Action(() =>
                {
                    _delay = false;
                    ApplySpawn();
                });
        }

        private void OnBallDrop(int playerIndex)
        {
            //OneBallManFly
            var worldPos = _3dCamera.WorldToScreenPoint(BallWorldPos);
            var localPos = _overlayCamera.ScreenToWorldPoint(worldPos);

            // Ball drops are instantiated directly rather than rented. They are put at z = -10 in
            // world space and then again in local space under the container.
            var ball = Instantiate(_playerBallDrop, localPos.SetZ(-10f), Quaternion.identity, _manPlayerContainer);
            ball.transform.localPosition = ball.transform.localPosition.SetZ(-10f);
            ball.transform.localScale = GetScaleFactor();
            
            ball.SetPlayerIndex(playerIndex);
            ball.PlayMove();
            ball.OnStart();
        }

        /// <summary>
        /// Round reset: leaves lose state, replaces Path with an empty one, reopens the gate and
        /// discards drops still queued from the previous round.
        /// </summary>
        protected override void SetBetStatus()
        {
            _isLoseState = false;
            Path = CPath.Create();
            _delay = false;
            _queue = new Queue<DropData>();   
        }
        protected override void SetPlayStatus()
        {
            _isLoseState = false;
        }
        protected override void SetLoseStatus()
        {
            _isLoseState = true;
        }
        
        
        /// <summary>
        /// Scale shrinks as the player count grows: 5 or fewer gives 1, 8 or more gives
        /// _scaleMinimum, and 6 gives 0.8 + 0.2 × 2/3 ≈ 0.93 with the default minimum. PlayersCount
        /// defaults to 5 when unset.
        /// </summary>
        private Vector3 GetScaleFactor()
        {
                return Vector3.one * Mathf.Lerp(_scaleMinimum, 1f, Mathf.InverseLerp(8f, 5f, Model.GetInt("PlayersCount", 5)));
        }
        
        private class DropData
        {
            public long Value;
            public string Cur;
        }
    }
}
