using System;
using UnityEngine;

/// <summary>
/// Paged scroller that snaps swipes to fixed 640-unit pages on the X axis; page indices here are
/// 1-based, while OnPageChangedCB receives a 0-based index.
/// </summary>
public class tk2dUIScrollablePage : MonoBehaviour
{
    public enum Axes
    {
        XAxis,
        YAxis,
    }

    public delegate void PageChangedCallback(int pageIndex);//这样就使得OnPageChangedCB支持绑定多种函数
    /// <summary>
    /// Returning false vetoes the move: all snap updates are removed and the panel jumps straight
    /// to the page held before the release.
    /// </summary>
    public delegate bool PrePageChangedCallback(int curPageIndex, int targetPageIndex);

    /// <summary>
    /// Drag distance along the scroll axis, in local units, that must be exceeded before a press
    /// turns into a swipe and child presses are cleared.
    /// </summary>
    private const float SWIPE_SCROLLING_FIRST_SCROLL_THRESHOLD = 0.02f;
    /// <summary>
    /// Wheel step as a fraction of the full range when no scrollbar exists, so each notch moves
    /// Value by 0.1.
    /// </summary>
    private const float WITHOUT_SCROLLBAR_FIXED_SCROLL_WHEEL_PERCENT = 0.1f;

    public PageChangedCallback OnPageChangedCB;
    public PrePageChangedCallback OnPrePageChangeCB;

    /// <summary>
    /// The content container.
    /// </summary>
    public GameObject contentContainer;

    /// <summary>
    /// The scroll bar thats tied to this scrollable area.
    /// </summary>
    public tk2dUIScrollbar scrollBar;

    /// <summary>
    /// The background for the scroll area - this is used for swipe scrolling as well as mouse wheel scrolling.
    /// This shouldnt ever be null.
    /// </summary>
    public tk2dUIItem backgroundUIItem;

    /// <summary>
    /// The tk2dUILayout attached to the background. This can be null.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private tk2dUILayout backgroundLayoutItem;

    /// <summary>
    /// The tk2dUILayoutContainer controlling the layout of the content.Can be null
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private tk2dUILayoutContainer contentLayoutContainer;
    /// <summary>
	/// Scroll action on changing value.
	/// </summary>
    public event Action<tk2dUIScrollablePage> OnScroll;
    
    /// <summary>
    /// Use X axis or Y axis for scrolling 
    /// </summary>
	public Axes scrollAxes = Axes.YAxis;
    /// <summary>
    /// Lenth of scrollable content (as tall as the height of content width) if using Y axis
    /// Width of the content if using X axis
    /// </summary>
    [SerializeField]
    private float contentLength = 1.0f;
    /// <summary>
    /// Length/Height of the scrollable area
    /// </summary>
    [SerializeField]
    private float visibleAreaLength = 1.0f;
    /// <summary>
    /// Can we use swipe to scroll?
    /// </summary>
	public bool allowSwipeScrolling = true;
    /// <summary>
    /// Can we use mouse scroll wheel to scroll?
    /// </summary>
    public bool allowScrollWheel = true;
    private Vector3 swipeScrollingPressDownStartLocalPos = Vector3.zero;
    private Vector3 swipeScrollingContentStartLocalPos = Vector3.zero;
    private Vector3 swipeScrollingContentDestLocalPos = Vector3.zero;

    private bool isBackgroundButtonDown = false;
    private bool isBackgroundButtonOver = false;
    private bool isSwipeScrollingInProgress = false;
    private float swipeCurrVelocity = 0;
    
    private Vector3 swipePrevScrollingContentPressLocalPos = Vector3.zero;

    private float snapBackVelocity;

    // this is the index of the current page
    private int mCurPageIndex = 1;
    public int PageCount;

    /// <summary>
    /// Target X offset for whichever snap update is registered; it is reset to 0 or the last page
    /// once the snap finishes.
    /// </summary>
    private float mDestPosX;
    /// <summary>
    /// True while a snap animation runs; new presses are ignored until the snap clears it.
    /// </summary>
    private bool mIsScrolling;
    private float percent;

    /// <summary>
    /// Sign pattern of the eight box corners, scaled by mesh extents to get each corner in
    /// MeasureContentLength.
    /// </summary>
    private static readonly Vector3[] boxExtents = new Vector3[] {
        new Vector3(-1, -1, -1), new Vector3( 1, -1, -1), new Vector3(-1,  1, -1), new Vector3( 1,  1, -1),
        new Vector3(-1, -1,  1), new Vector3( 1, -1,  1), new Vector3(-1,  1,  1), new Vector3( 1,  1,  1)
    };

    /// <summary>
    /// The lenght of the scrollable container in its local space. 
    /// This is usually the height of the scrollable area (in world space) if using it as a Horizontal scroller or the width if using it as a Vertical scroller.
    /// This however, depends on how you layout your objects in the scrollable area. Also it doesnt really need to be the height or width of the scrollable area, 
    /// you'd need to adjust the viewableAreaLength below as such.
    /// </summary>
    public float ContentLength
    {
        get
        {
            return contentLength;
        }
        set
        {
            // Routed through the shared handler so the scroll position keeps the same absolute
            // offset under the new length.
            ContentLengthVisibleAreaLengthChange(contentLength, value, visibleAreaLength, visibleAreaLength);
        }
    }
    /// <summary>
    /// The viewableAreaLength is the Length/Height of the scrollable area, measured in World Space.
    /// This variable is editable and can also be used to change the Length for example, if you want to scale the scrollable area smaller, then you
    /// would specify a value here to indicate how far the new edges of the scrollable area are.
    /// </summary>
    public float VisibleAreaLength
    {
        get
        {
            return visibleAreaLength;
        }

        set
        {
            ContentLengthVisibleAreaLengthChange(contentLength, contentLength, visibleAreaLength, value);
        }
    }

    /// <summary>
    /// Background layout item - used to detect changes
    /// </summary>
    public tk2dUILayout BackgroundLayoutItem
    {
        get { return backgroundLayoutItem; }
        set
        {
            // Moves the OnReshape subscription to the new layout, so an old layout never keeps
            // calling into this panel.
            if (backgroundLayoutItem != value)
            {
                if (backgroundLayoutItem != null)
                {
                    backgroundLayoutItem.OnReshape -= LayoutReshaped;
                }

                backgroundLayoutItem = value;

                if (backgroundLayoutItem != null)
                {
                    backgroundLayoutItem.OnReshape += LayoutReshaped;
                }
            }
        }
    }
    /// <summary>
    ///  Change this if you are setting a different layout container at runtime.
    /// </summary>
    public tk2dUILayoutContainer ContentLayoutContainer
    {
        get { return contentLayoutContainer; }
        set
        {
            // Same handover as the background layout, for the content-change event.
            if (contentLayoutContainer != value)
            {
                if (contentLayoutContainer != null)
                {
                    contentLayoutContainer.OnChangeContent -= ContentLayoutChangeCallback;
                }

                contentLayoutContainer = value;

                if (contentLayoutContainer != null)
                {
                    contentLayoutContainer.OnChangeContent += ContentLayoutChangeCallback;
                }
            }
        }
    }

    /// <summary>
    /// Returns the gameobject that wants to receive SendMessage calls on change of scroll values - this is a proxy to the
    /// UIItem that performs this duty. This method just returns the attached UIItem's sendMessageTarget when called
    /// </summary>
    public GameObject SendMessageTarget
    {
        get
        {
            if (backgroundUIItem != null)
            {
                return backgroundUIItem.sendMessageTarget;
            }
            return null;
        }
        set
        {
            if (backgroundUIItem != null)
            {
                if (backgroundUIItem.sendMessageTarget != value)
                {
                    backgroundUIItem.sendMessageTarget = value;
                }
            }
        }
    }

    /// <summary>
    /// Text Message on value changing.
    /// </summary>
    public string SendMessageOnScrollMethodName = "";

    /// <summary>
    /// Get or set scroll value.
    /// </summary>
    public float Value
    {
        get
        {
            // percent can go outside 0..1 while swiping past an end, so it is clamped on read.
            return Mathf.Clamp01(percent);
        }
        set
        {
            value = Mathf.Clamp(value, 0.0f, 1.0f);
            if (value != percent)
            {
                // On any other scroll, reset all button states on children
                UnpressAllUIItemChildren();

                percent = value;
                if (OnScroll != null)
                {
                    OnScroll(this);
                }

                // A programmatic value change cancels any drag in progress so the swipe handler
                // stops overwriting the new position.
                if (isBackgroundButtonDown || isSwipeScrollingInProgress)
                {
                    // Break out of Swipe scrolling!
                    if (tk2dUIManager.Instance__NoCreate != null)
                    {
                        tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
                    }
                    isBackgroundButtonDown = false;
                    isSwipeScrollingInProgress = false;
                }

                TargetOnScrollCallback();
            }

            // The scrollbar and content position are refreshed even when the value did not change.
            if (scrollBar != null)
            {
                scrollBar.SetScrollPercentWithoutEvent(percent);
            }

            SetContentPosition();        
        }
    }

    /// <summary>
    /// Set the scroll percent without invoking a callback.
    /// </summary>
    public void SetScrollPercentWithoutEvent( float newScrollPercent )
    {
        percent = Mathf.Clamp( newScrollPercent, 0.0f, 1.0f );
        
        UnpressAllUIItemChildren();

        if (scrollBar != null)
        {
            scrollBar.SetScrollPercentWithoutEvent(percent);
        }
        SetContentPosition();
    }

    /// <summary>
    /// Manually measures the length of the container. Use this to set the ContentLength to the appropriate value instead of having to
    /// calculate the contentLength yourself. Very Usefull for Content generated at runtime.
    /// 
    /// For this to measure correctly, the contentContainer must not have a tk2dUILayoutContainer attached to it.
    /// The alignment of the objects within the content container must also be Lower Left.
    /// </summary>
    public float MeasureContentLength()
    {
        Vector3 min = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        Vector3 max = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3[] minMax = { max, min };

        // Calculate combined bounds of all the children in local space to the collider
        Transform colliderTransform = this.contentContainer.transform;
        GetRendererBoundsInChildren(colliderTransform.worldToLocalMatrix, minMax, colliderTransform);

        // If no renderer was found, the sentinels stay untouched and the measurement fails.
        if (minMax[0] != max && minMax[1] != min)
        {
            // Including the origin makes the measured length start at the container's pivot, as
            // lower-left alignment requires.
            minMax[0] = Vector3.Min(minMax[0], Vector3.zero);
            minMax[1] = Vector3.Max(minMax[1], Vector3.zero);

            return (scrollAxes == Axes.YAxis) ? minMax[1].y - minMax[0].y : minMax[1].x - minMax[0].x;
        }
        Debug.LogError("Unable to measure content length");
        // Fallback is shorter than the visible area, which leaves nothing to scroll and hides the
        // scrollbar.
        return VisibleAreaLength * 0.9f;
    }

    void OnEnable()
    {
        if (scrollBar != null)
        {
            scrollBar.OnScroll += ScrollBarMove;          
        }
        // the background always needs attention
        if (backgroundUIItem != null)
        {
            backgroundUIItem.OnDown += BackgroundButtonDown;    
            backgroundUIItem.OnRelease += BackgroundButtonRelease;
            backgroundUIItem.OnHoverOver += BackgroundButtonHoverOver;
            backgroundUIItem.OnHoverOut += BackgroundButtonHoverOut;
        }

        if (backgroundLayoutItem != null)
        {
            backgroundLayoutItem.OnReshape += LayoutReshaped;
        }

        if (contentLayoutContainer != null)
        {
            contentLayoutContainer.OnChangeContent += ContentLayoutChangeCallback;
        }
    }
	
    /// <summary>
    /// OnDisable removes subscriptions (if any) to UIItem events
    /// </summary>
    void OnDisable()
    {
        if (scrollBar != null)
        {
            scrollBar.OnScroll -= ScrollBarMove;           
        }

        if (backgroundUIItem != null)
        {
            backgroundUIItem.OnDown -= BackgroundButtonDown;
            backgroundUIItem.OnRelease -= BackgroundButtonRelease;
            backgroundUIItem.OnHoverOver -= BackgroundButtonHoverOver;
            backgroundUIItem.OnHoverOut -= BackgroundButtonHoverOut;
        }

        // The wheel handler is only registered while hovering, so it is removed here only in that
        // case to keep add and remove balanced.
        if (isBackgroundButtonOver)
        {
            if (tk2dUIManager.Instance__NoCreate != null)
            {
                tk2dUIManager.Instance.OnScrollWheelChange -= BackgroundHoverOverScrollWheelChange;
            }
            isBackgroundButtonOver = false;
        }
        if (isBackgroundButtonDown || isSwipeScrollingInProgress)
        {
            // Break out of Swipe scrolling!
            if (tk2dUIManager.Instance__NoCreate != null)
            {
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
            }
            isBackgroundButtonDown = false;
            isSwipeScrollingInProgress = false;
        }

        if (backgroundLayoutItem != null)
        {
            backgroundLayoutItem.OnReshape -= LayoutReshaped;
        }

        if (contentLayoutContainer != null)
        {
            contentLayoutContainer.OnChangeContent -= ContentLayoutChangeCallback;
        }

        // clear
        swipeCurrVelocity = 0;
    }

    void Start()
    {
        UpdateScrollbarActiveState(); //update the scrollbar's active state
    }

    void BackgroundHoverOverScrollWheelChange (float mouseWheelChange)
    {
        // Positive wheel change scrolls up, toward Value 0.
        if (mouseWheelChange > 0)
        {
            if (scrollBar)
            {
                scrollBar.ScrollUpFixed();
            }
            else
            {
                this.Value -= WITHOUT_SCROLLBAR_FIXED_SCROLL_WHEEL_PERCENT;
            }
        }
        else if (mouseWheelChange < 0)
        {
            if (scrollBar)
            {
                scrollBar.ScrollDownFixed();
            }
            else
            {
                this.Value += WITHOUT_SCROLLBAR_FIXED_SCROLL_WHEEL_PERCENT;
            }
        }
    }

    #region Scroll bar notification
    void ScrollBarMove( tk2dUIScrollbar scrollBar )
    {
		this.Value = scrollBar.Value;
        // Break out of swipe scrolling
        isSwipeScrollingInProgress = false;

        // Break out of swipe scroll if a scroll is effected using the scrollbar
        if (isBackgroundButtonDown) {
            // Dropping the press stops a drag from fighting the scrollbar's position.
            BackgroundButtonRelease();
        }
    }
    #endregion
		
	private Vector3 ContentContainerOffset {
		get {
			// X is negated so a growing offset moves content left; for example an offset of 640
			// puts the container at local x = -640.
			return Vector3.Scale(new Vector3(-1, 1, 1), contentContainer.transform.localPosition);
		}
		set {
			contentContainer.transform.localPosition = Vector3.Scale(new Vector3(-1, 1, 1), value);
		}
	}

    void SetContentPosition()
    {
		Vector3 newContentPos = ContentContainerOffset;
        // Pixel offset from the 0..1 value; with content 1920, view 640 and Value 0.5 this gives
        // 640. It is held at 0 when content fits.
        float offset = (contentLength - visibleAreaLength) * Value;
        if (offset < 0.0f)
        {
            offset = 0.0f;
        }

        if (scrollAxes == Axes.XAxis)
        {
            newContentPos.x = offset;
        }
        else if (scrollAxes == Axes.YAxis)
        {
            newContentPos.y = offset;
        }

		ContentContainerOffset = newContentPos;
    }

    #region Background button checking
    void BackgroundButtonDown()
    {
        if (mIsScrolling) {
            return;
        }
        // Swiping only starts when there is something to scroll.
        if (allowSwipeScrolling && contentLength > visibleAreaLength)
        {
            // Guards against registering BackgroundOverUpdate twice on a repeated press.
            if (!isBackgroundButtonDown && !isSwipeScrollingInProgress)
            {
                // Register only one update to manage swipe/inertial scrolling
                tk2dUIManager.Instance.OnInputUpdate += BackgroundOverUpdate;                
            }

            swipeScrollingPressDownStartLocalPos = transform.InverseTransformPoint( CalculateClickWorldPos( backgroundUIItem ) );
            swipePrevScrollingContentPressLocalPos = swipeScrollingPressDownStartLocalPos;
            swipeScrollingContentStartLocalPos = ContentContainerOffset;
            swipeScrollingContentDestLocalPos = swipeScrollingContentStartLocalPos;

            isBackgroundButtonDown = true;

            // kill any current inertial scrolling
            swipeCurrVelocity = 0; 
        }
    }

    /// <summary>
    /// The update loop responsible for tracking the mouse / finger as well as issuing scrolling effects
    /// - Called only if necessary 
    /// (ie, we started using swipe scrolling and we havent gone through the entire content container 
    /// while doing so or we couldnt because the scroll bounced of the other end)
    /// </summary>
    void BackgroundOverUpdate()
    {
        if (isBackgroundButtonDown)
        {
            // currently in swipe scrolling mode so update this value
            UpdateSwipeScrollDestintationPosition( ); 
        }

        if (isSwipeScrollingInProgress)
        {
            float newScrollPercent = percent;

            // read the destination position. Since this will happen before drawing the scroll items on this frame we can ask it to update instantly
            float newScrollDestPosition = 0;
            if (scrollAxes == Axes.XAxis)
            {
                newScrollDestPosition = swipeScrollingContentDestLocalPos.x;
            }
            else if (scrollAxes == Axes.YAxis)
            {
                newScrollDestPosition = swipeScrollingContentDestLocalPos.y;
            }

            float minPosition = 0;
            float maxPosition = contentLength - visibleAreaLength;
            if (isBackgroundButtonDown)
            {
                // this is when we're in swipe scrolling mode
                
                // bounce back at the ends - this is the quick drag back to the scable area - Not inertial kind
                if (newScrollDestPosition < minPosition)
                {
                    // Rubber-band pull back toward 0 when dragged past the start; the result is
                    // clamped so it never overshoots into the range.
                    newScrollDestPosition += -newScrollDestPosition / visibleAreaLength / 2 ;
                    if (newScrollDestPosition > minPosition) {
                        newScrollDestPosition = minPosition;
                    }
                }
                else if (newScrollDestPosition > maxPosition)
                {
                    newScrollDestPosition -= (newScrollDestPosition - maxPosition) / visibleAreaLength / 2;
                    if (newScrollDestPosition < maxPosition) {
                        newScrollDestPosition = maxPosition;
                    }
                }
                if (scrollAxes == Axes.XAxis)
                {
                    swipeScrollingContentDestLocalPos.x = newScrollDestPosition;
                }
                else if (scrollAxes == Axes.YAxis)
                {
                    swipeScrollingContentDestLocalPos.y = newScrollDestPosition;
                }
                // since we're just moving by a px amount we have to convert it to a 1 to 0 format
                newScrollPercent = newScrollDestPosition / (contentLength - visibleAreaLength); 
            }
            else
            {
                // The finger has lifted: stop following it and pick a page to snap to.
                isSwipeScrollingInProgress = false;
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
                // swipe scrolling has ended, snap to a page

                mIsScrolling = true;
                snapBackVelocity = 0;

                // Snap logic assumes horizontal 640-wide pages no matter which axis is set.
                float lastPageX =  (PageCount - 1) * 640;
                // #1 have left the last Page and has run off screen to the right
                float pageX = mCurPageIndex * 640;
                int prePageIndex = mCurPageIndex;
                // Past the last page, snap back to it; the last page becomes the current one.
                if( newScrollDestPosition >= lastPageX ) {
                    tk2dUIManager.Instance.OnInputUpdate += ScrollOutOfMaxUpdate;
                    mDestPosX = lastPageX;
                    mCurPageIndex = PageCount;
                }
                else if (newScrollDestPosition >= pageX - 300) {
                    tk2dUIManager.Instance.OnInputUpdate += ScrollNextUpdate;
                    mDestPosX = pageX;
                    ++mCurPageIndex;
                }
                else if (newScrollDestPosition < 0) {
                    tk2dUIManager.Instance.OnInputUpdate += ScrollOutOfMinUpdate;
                    mDestPosX = 0;
                    mCurPageIndex = 1;
                }
                else {
                    tk2dUIManager.Instance.OnInputUpdate += ScrollPrevUpdate;
                    if ( 1 == mCurPageIndex ) {
                        mDestPosX = 0;
                    }
                    else if (newScrollDestPosition > (mCurPageIndex - 2) * 640 + 300) {
                        mDestPosX = (mCurPageIndex - 1) * 640;
                    }
                    else {
                        mDestPosX = (mCurPageIndex - 2) * 640;
                        --mCurPageIndex;
                    }
                }

                // Runs after the snap update is registered so a veto can remove it at once.
                CheckIfChangePageValid(prePageIndex, mCurPageIndex);
                newScrollPercent = percent;
            }


            if (newScrollPercent != percent)
            {
                percent = newScrollPercent;
                ContentContainerOffset = swipeScrollingContentDestLocalPos;
            }
        }
    }
   
    private void CheckIfChangePageValid(int curPageIndex, int targetPageIndex) 
    { 
        if(null != OnPrePageChangeCB)
        {
            if (false == OnPrePageChangeCB(curPageIndex, targetPageIndex)) {
                tk2dUIManager.Instance.OnInputUpdate -= ScrollPrevUpdate;
                tk2dUIManager.Instance.OnInputUpdate -= ScrollNextUpdate;
                tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMaxUpdate;
                tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMinUpdate;

                mCurPageIndex = curPageIndex;
                // This value is discarded, since SetCurrentPage sets the content position directly
                // from the restored index.
                mDestPosX = 640f * curPageIndex;
                this.SetCurrentPage(mCurPageIndex);
                mIsScrolling = false;
            }
        }
    }

    public void SetCurrentPage(int pageIndex)
    { 
		mCurPageIndex = pageIndex; 
        // articially set delta
        swipeScrollingContentDestLocalPos.x = (mCurPageIndex - 1) * 640f;
        // 0 when the content fits the visible area, as in ContentLengthVisibleAreaLengthChange.
        float newScrollPercent = contentLength - visibleAreaLength != 0 ? swipeScrollingContentDestLocalPos.x / (contentLength - visibleAreaLength) : 0; 

        if (newScrollPercent != percent)
        {
            percent = newScrollPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }

	private void ScrollNextUpdate() 
    {
        // Always true while the next page is at or beyond 0.
        if (mDestPosX >= 0) 
        {
            float newScrollPercent = percent;
			// Stops within 0.01 units, then lands exactly on the target so float drift never
			// leaves the page off by a fraction.
			if( swipeScrollingContentDestLocalPos.x < mDestPosX - 0.01f)
            {
                // Uses the UI time step and a 0.03 s smoothing time, so the snap lasts only a few
                // frames.
                swipeScrollingContentDestLocalPos.x = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
            }
            else 
            {
                swipeScrollingContentDestLocalPos.x = mDestPosX;
                mDestPosX = 0;
                tk2dUIManager.Instance.OnInputUpdate -= ScrollNextUpdate;
                if (null != OnPageChangedCB)
                    OnPageChangedCB(mCurPageIndex - 1);

                mIsScrolling = false;
            }
            newScrollPercent = swipeScrollingContentDestLocalPos.x / (contentLength - visibleAreaLength);
            if (newScrollPercent != percent)
            {
                percent = newScrollPercent;
                ContentContainerOffset = swipeScrollingContentDestLocalPos;
            }
        }
    }

    private void ScrollPrevUpdate()
    { 
        float newScrollPercent = percent;
        if( swipeScrollingContentDestLocalPos.x > mDestPosX + 0.01f )
        {
            swipeScrollingContentDestLocalPos.x = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
        }
        else 
        {
            swipeScrollingContentDestLocalPos.x = mDestPosX;
            mDestPosX = 0;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollPrevUpdate;
            if (null != OnPageChangedCB)
                OnPageChangedCB(mCurPageIndex - 1);

            mIsScrolling = false;
        }
        newScrollPercent = swipeScrollingContentDestLocalPos.x / (contentLength - visibleAreaLength);
        if (newScrollPercent != percent)
        {
            percent = newScrollPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }

	private void ScrollOutOfMaxUpdate() {
        float newScrollPercent = percent;
        float lastPageX = (PageCount - 1) * 640;
		if( swipeScrollingContentDestLocalPos.x > lastPageX + 0.01f ) {
            // Eases back to mDestPosX, which was set to the last page when this snap was
            // registered.
            swipeScrollingContentDestLocalPos.x = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
        }
        else {
            swipeScrollingContentDestLocalPos.x = lastPageX;
            mDestPosX = lastPageX;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMaxUpdate;
            if (null != OnPageChangedCB)
                OnPageChangedCB(mCurPageIndex - 1);
            mIsScrolling = false;
        }
        newScrollPercent = swipeScrollingContentDestLocalPos.x / (contentLength - visibleAreaLength);

        if (newScrollPercent != percent) {
            percent = newScrollPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }

    private void ScrollOutOfMinUpdate()
    {
        float newScrollPercent = percent;
        if( swipeScrollingContentDestLocalPos.x < -0.01f )
        {
            swipeScrollingContentDestLocalPos.x = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
        }
        else 
        {
            swipeScrollingContentDestLocalPos.x = 0;
            mDestPosX = 0;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMinUpdate;
            if (null != OnPageChangedCB)
                OnPageChangedCB(mCurPageIndex - 1);
            mIsScrolling = false;
        }
        newScrollPercent = swipeScrollingContentDestLocalPos.x / (contentLength - visibleAreaLength);
        if (newScrollPercent != percent)
        {
            percent = newScrollPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }

    void UpdateSwipeScrollDestintationPosition()
    {
        Vector3 currentScrollContentPressStartPos = transform.InverseTransformPoint( CalculateClickWorldPos( backgroundUIItem ) );

        // calculate the distance of the touch from the point when dragging was activated - thats our desired new value
        Vector3 deltaTouchPosition = currentScrollContentPressStartPos - swipeScrollingPressDownStartLocalPos;
        // X is inverted so dragging left moves the content forward, matching the negated X in
        // ContentContainerOffset.
        deltaTouchPosition.x *= -1;
        
        float desiredValue = 0;
        if (scrollAxes == Axes.XAxis)
        {
            desiredValue = deltaTouchPosition.x;
            swipeCurrVelocity = -(currentScrollContentPressStartPos.x - swipePrevScrollingContentPressLocalPos.x);
        }
        else if (scrollAxes == Axes.YAxis)
        {
            desiredValue = deltaTouchPosition.y;
            swipeCurrVelocity = currentScrollContentPressStartPos.y - swipePrevScrollingContentPressLocalPos.y;
        }

        // we need to check if swipe scrolling Has been used once in the entire duration of pressing down...scrolling is smooth enough
        // but it cant hurt to have a threshold
        if (!isSwipeScrollingInProgress && Mathf.Abs(desiredValue) > SWIPE_SCROLLING_FIRST_SCROLL_THRESHOLD)
        {
            isSwipeScrollingInProgress = true;
            // break out of any child controls that we're currently in swipe scrolling mode
            tk2dUIManager.Instance.OverrideClearAllChildrenPresses(backgroundUIItem);
        }

        if (isSwipeScrollingInProgress)
        {
            // keep the position on the axis we are not scrolling along unchanged
            Vector3 newLocalPosition = swipeScrollingContentStartLocalPos + deltaTouchPosition;
            // Only the scrolled axis follows the finger; the other axes keep the current offset.
            newLocalPosition.z = ContentContainerOffset.z;
            if (scrollAxes == Axes.XAxis)
            {
                newLocalPosition.y = ContentContainerOffset.y;
            }
            else if (scrollAxes == Axes.YAxis)
            {
                newLocalPosition.x = ContentContainerOffset.x;
            }
            newLocalPosition.z = ContentContainerOffset.z;

            swipeScrollingContentDestLocalPos = newLocalPosition;
            swipePrevScrollingContentPressLocalPos = currentScrollContentPressStartPos;
        }
    }

    void BackgroundButtonRelease()
    {
        if (allowSwipeScrolling)
        {
            // Once swiping has started, the update keeps running after release so the snap can
            // finish there.
            if (isBackgroundButtonDown && !isSwipeScrollingInProgress)
            {
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
            }
            isBackgroundButtonDown = false;
        }
    }

    void MyTest() {
        Debug.LogWarning("value * content = " + (Value * ContentLength));
    }

    void BackgroundButtonHoverOver()
    {
        if (allowScrollWheel)
        {
            if (!isBackgroundButtonOver)
            {
                tk2dUIManager.Instance.OnScrollWheelChange += BackgroundHoverOverScrollWheelChange;
            }
            isBackgroundButtonOver = true;
        }
    }
    void BackgroundButtonHoverOut()
    {
        if (isBackgroundButtonOver)
        {
            tk2dUIManager.Instance.OnScrollWheelChange -= BackgroundHoverOverScrollWheelChange;
        }
        isBackgroundButtonOver = false;
    }
    #endregion

    #region Click/Touch position calculator
    Vector3 CalculateClickWorldPos( tk2dUIItem btn )
    {
        Vector2 touchPos = btn.Touch.position;

        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
        // Depth is the button's distance from the camera so the touch point projects onto the
        // button's plane.
        Vector3 pos = cam.ScreenToWorldPoint( new Vector3( touchPos.x, touchPos.y,  btn.transform.position.z - cam.transform.position.z ) ) ;

        pos.z = btn.transform.position.z;
        return pos;
    }
    #endregion

    void UpdateScrollbarActiveState()
    {
        bool shouldBeActive = contentLength > visibleAreaLength;
        if (scrollBar != null && scrollBar.gameObject.activeSelf != shouldBeActive)
        {
            tk2dUIBaseItemControl.ChangeGameObjectActiveState(scrollBar.gameObject, shouldBeActive);
        }
    }

    void ContentLengthVisibleAreaLengthChange(float prevContentLength, float newContentLength, float prevVisibleAreaLength, float newVisibleAreaLength)
    {
        float newValue;
        if (newContentLength - newVisibleAreaLength != 0) 
        {
            // Calculate corresponding value for new contentLength/viewableAreaLength
            newValue = ((prevContentLength - prevVisibleAreaLength) * Value) / (newContentLength - newVisibleAreaLength);
        }
        else
        {
            // This is basically division by zero - so 0 accurately describes size that fits exactly - ie all content is shown
            newValue = 0; 
        }

        contentLength = newContentLength;
        visibleAreaLength = newVisibleAreaLength;
        UpdateScrollbarActiveState();
        // Goes through the Value setter so listeners, the scrollbar and drag cancellation all run.
        this.Value = newValue; // This needs to be this (and not call SetContentPosition)        
    }

    void UnpressAllUIItemChildren()
    {
    }

    void TargetOnScrollCallback()
    {
        if (SendMessageTarget != null && SendMessageOnScrollMethodName.Length > 0)
        {
            // RequireReceiver makes Unity log an error if the target has no such method.
            SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
        }
    }

    // Linear search its not that slow since it's an intial call
    // Only called in Initialize but can be exposed if the layout changes at runtime
    static void GetRendererBoundsInChildren( Matrix4x4 rootWorldToLocal, Vector3[] minMax, Transform t ) {
        // Calculate local bounds
        MeshFilter meshFilter = t.GetComponent<MeshFilter>();
        // Only objects with a mesh contribute; empty transforms are still walked for their
        // children.
        if (meshFilter != null && meshFilter.sharedMesh != null) {
            Bounds meshBounds = meshFilter.sharedMesh.bounds;
            Matrix4x4 childRootTransformMatrix = rootWorldToLocal * t.localToWorldMatrix;

            // Visualize transformed bounds
            for (int boundIndex = 0; boundIndex < 8; ++boundIndex) {
                Vector3 childBoundPos = meshBounds.center + Vector3.Scale(meshBounds.extents, boxExtents[ boundIndex ]);
                Vector3 parentSpacePos = childRootTransformMatrix.MultiplyPoint(childBoundPos);
                minMax[0] = Vector3.Min( minMax[0], parentSpacePos );
                minMax[1] = Vector3.Max( minMax[1], parentSpacePos );
            }                
        }
        // Check children
        int childCount = t.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform childTransform = t.GetChild(i);
            // Don't recurse if child component is switched off - we want to allow toggling objects in the layout
            if (childTransform.gameObject.activeSelf) {
                GetRendererBoundsInChildren(rootWorldToLocal, minMax, childTransform);
            }
        }
    }

    void LayoutReshaped(Vector3 dMin, Vector3 dMax) 
    {
        // Adds the change in the background's size along the scroll axis to the visible length.
        this.VisibleAreaLength += (scrollAxes == Axes.XAxis) ? dMax.x - dMin.x : dMax.y - dMin.y;
    }

    void ContentLayoutChangeCallback()
    {
        if (contentLayoutContainer != null)
        {
            Vector2 innerSize = contentLayoutContainer.GetInnerSize();
            this.ContentLength = (scrollAxes == Axes.XAxis) ? innerSize.x : innerSize.y;
        }
    }

}
