/*
 * Told the current slide index as the show advances, and told when the slide show is done.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ISlideShowListener 
	{
        void OnNextSlideShow(int curSlide);
        void OnDoneSlideShow();
    }
}
