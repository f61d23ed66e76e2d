/*
 * Animates one float property of an Image's material from _startValue to _endValue over _time
 * seconds, with the shape set by _curve. Awake builds a CPath whose linear 0→1 progress is
 * remapped by the curve and then lerped between the two values.
 */
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using UnityEngine;
using UnityEngine.UI;

namespace RocketFootball.UI.MaterialAnim
{
    [RequireComponent(typeof(Image))]
    public class UIMaterialFloatFieldAnimator : MonoBehaviourPath
    {
        [SerializeField] private float _time = 1.0f;
        [SerializeField] private float _startValue;
        [SerializeField] private float _endValue;
        [SerializeField] private string _fieldName;
        [SerializeField] private AnimationCurve _curve;

        private Image _image;
        
        private void Awake()
        {
            _image = GetComponent<Image>();
            // Works on a copy of the material so the change affects only this image. OnDestroy
            // destroys that copy.
            _image.material = new Material(_image.material);

            Path = EasingPath.EasingLinear(new CPath(true), _time, 0, 1, (progress) =>
            {
                var valueProgress = _curve.Evaluate(progress);
                SetMaterialValue(Mathf.Lerp(_startValue, _endValue, valueProgress));
            });
        }

        private void OnDestroy()
        {
            Destroy(_image.material);
        }

        private void SetMaterialValue(float value)
        {
            _image.material.SetFloat(_fieldName, value);
        }
    }
}
