/*
 * Each time Index is set, publishes this transform in the model under a per-player key; index 2
 * gives "P2BallAnchor".
 */
using SolreTec.Common.Tools.Indexing;
using UnityEngine;
using org.ElvoMex.Core.Settings;

namespace RocketFootball.UI.Player
{
    public class FootballPlayerBallAnchor : MonoBehaviour, IIndexed
    {
        private int _index;
        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                Model.Set($"P{_index}BallAnchor", transform);
            }
        }
    }
}
