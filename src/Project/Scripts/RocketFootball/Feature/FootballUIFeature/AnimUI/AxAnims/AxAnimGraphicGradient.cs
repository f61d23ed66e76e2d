/*
 * Sets a UI Graphic's colour from a gradient at the 0..1 value the base animation supplies.
 * Options take only the gradient's alpha, or keep the graphic's current alpha.
 */
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RocketFootball.Animations
{
    [RequireComponent(typeof(Graphic))]
    public class AxAnimGraphicGradient : AxAnimBlend
    {
        [SerializeField] private Gradient _gradient;
        [SerializeField] private bool _onlyAlpha;
        [SerializeField] private bool _withAlpha = true;

        
        private Graphic _graphic;
        
        
        protected override void SetValues(float f)
        {
            var color = _gradient.Evaluate(f);

            if (_onlyAlpha)
            {
                _graphic.color = _graphic.color.SetA(color.a);
            }
            else
            {
                // With _withAlpha off, the gradient supplies RGB while the graphic keeps its own
                // alpha.
                if (!_withAlpha)
                {
                    color = color.SetA(_graphic.color.a);
                }

                _graphic.color = color;
            }
        }

        protected override void Init()
        {
            _graphic = GetComponent<Graphic>();
        }
    }
}
