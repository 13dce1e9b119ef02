/*
 * Flips a checked flag on each mouse press, swaps the renderer's sprite between the checked and
 * unchecked images, and then calls the OnValueSet hook, which subclasses override to act on the
 * new value.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class BaseToggleButtonController : BaseMonoBehaviour
    {
        private bool _isChecked;

        public Sprite checkedSprite;
        public Sprite uncheckedSprite;

        protected bool IsChecked
        {
            get { return _isChecked; } 
            set
            {
                _isChecked = value;
                spriteRenderer.sprite = _isChecked ? checkedSprite : uncheckedSprite;
                OnValueSet();
            }
        }

        void ToggleChecked()
        {
            IsChecked = !IsChecked;
        }

        void OnMouseDown()
        {
            ToggleChecked();
        }

        protected virtual void OnValueSet()
        {
            
        }
    }
}
