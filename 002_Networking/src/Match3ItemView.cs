/*
 * Extends the grid item with a selection highlight, a delete effect and swipe input. While enabled
 * it listens for swipes, and a swipe that starts on this item is sent to the grid as a plain
 * selection followed by a selection with the swipe direction.
 */
using UnityEngine;

public class Match3ItemView : Match3BaseItemView {
   public GameObject selectEffect;
   public BoomEmiter deleteEffect;

    protected override void OnEnable() {
         base.OnEnable();
                FingerGestures.OnSwipe += FingerGestures_OnSwipe; 
     }

    protected override void OnDisable() {
        base.OnDisable();
                FingerGestures.OnSwipe -= FingerGestures_OnSwipe; 
    }
    
    public void Highlight(bool enable) {
    	if (selectEffect != null){
    		if (enable){
    			selectEffect.transform.parent = transform;
    			selectEffect.transform.localPosition = new Vector3(0f, 0f, -1f);
    			selectEffect.GetComponent<PackedSprite>().DoAnim(0);
			}else if (selectEffect.transform.parent == transform){
				selectEffect.transform.parent = GridView.poolParent;
				selectEffect.transform.localPosition = Vector3.zero;
				selectEffect.GetComponent<PackedSprite>().StopAnim();
			}    		
    	}
    }

    public void Boom() {
        if (deleteEffect != null) {
            deleteEffect.Boom();
        }
    }

   private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
   {
        Ray ray = renderCamera.ScreenPointToRay(startPos);
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(ray, out hit);
        if (hit.transform == transform)
        {
             GridView.SelectItem(this, FingerGestures.SwipeDirection.None);
             GridView.SelectItem(this, direction);
        }
    }
}
