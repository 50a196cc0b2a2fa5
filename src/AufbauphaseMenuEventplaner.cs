/*
 * Lets the player plan events by dragging them between an unscheduled event list
 * (game.vars.eventplanerEvents) and a calendar array (game.vars.eventplanerCalendar, where -1
 * marks an empty slot), editing both in place. OnInit builds the styles once, and OnActivate
 * resets the drag fields and picks Tutorial or PickItem. Each frame, OnUpdate grabs an item on
 * mouse down and drops it or sends it back on release. OnDrawGUI draws both scroll views plus the
 * floating dragged item. Both methods share scaledMousePos, dragOffset, the scroll positions and
 * the drag indices, so drawing follows whatever the last update decided.
 */
using UnityEngine;

public class AufbauphaseMenuEventplaner : MonoBehaviour 
{
	public Game game;

	// ---------------------------------------------------
	// Properties
	// ---------------------------------------------------

	public float eventListSlotWidth;
	public float eventListSlotHeight;
	public float eventListItemHeight;

	public float calendarListSlotWidth;
	public float calendarListSlotHeight;
	public float calendarListItemHeight;

	public Rect rectWindow;

	/// <summary>
	/// The content rects' heights are overwritten on every draw from the row count.
	/// </summary>
	public Rect rectScrollViewEvents;
	public Rect rectScrollViewEventsContent;

	public Rect rectScrollViewCalendar;
	public Rect rectScrollViewCalendarContent;

	public Rect rectButtonClose;

	// ---------------------------------------------------
	// State
	// ---------------------------------------------------
	
	public enum State
	{
		Tutorial,
		PickItem,
		DragEventItem,
		DragCalendarItem,
		Closed
	}

	/// <summary>
	/// Once Closed, only OnActivate moves the menu out of it again.
	/// </summary>
	public State state;
	
	// ---------------------------------------------------
	// Locals
	// ---------------------------------------------------
	
	private Vector3 mousePos;
	/// <summary>
	/// Mouse position in scaled GUI coordinates with y growing downward, computed in OnUpdate and
	/// reused by OnDrawGUI to place the dragged box.
	/// </summary>
	private Vector3 scaledMousePos;
	
	/// <summary>
	/// Where inside its row the item was grabbed, so the floating box keeps that point under the
	/// cursor instead of snapping its corner to it.
	/// </summary>
	private Vector2 dragOffset;

	private Vector2 scrollPosEvents;
	private Vector2 scrollPosCalendar;
	
	/// <summary>
	/// dropItemIndex is the calendar row under the cursor while dragging, dragItemIndex the row the
	/// item came from, and dragEventNumber the event carried; -1 means none in each.
	/// </summary>
	private int dropItemIndex = -1;
	private int dragItemIndex = -1;
	private int dragEventNumber = -1;

	// ---------------------------------------------------
	// Styles
	// ---------------------------------------------------
	
	private GUIStyle styleDragItem;
	private GUIStyle styleEventBox;
	private GUIStyle styleEventBoxHighlight;
	private GUIStyle styleCalendarBox;
	private GUIStyle styleCalendarBoxHighlight;

	// ---------------------------------------------------
	// Interface
	// ---------------------------------------------------
	
	public bool IsClosed()
	{
		return (state == State.Closed);
	}
	
	// ---------------------------------------------------
	// Init
	// ---------------------------------------------------
	
	public void OnInit()
	{
		// Each style is a copy, so changing font, padding and alignment leaves the shared skin
		// styles untouched; game.guiSkin and the fonts must already be set.
		styleDragItem = new GUIStyle(game.guiSkin.FindStyle("box_frame_highlight"));
		styleDragItem.font = game.fontLargeBold;
		styleDragItem.padding = new RectOffset(20, 20, 0, 0);
		styleDragItem.alignment = TextAnchor.MiddleLeft;

		styleEventBox = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleEventBox.font = game.fontLargeNormal;
		styleEventBox.padding = new RectOffset(20, 20, 0, 0);
		styleEventBox.alignment = TextAnchor.MiddleLeft;

		styleEventBoxHighlight = new GUIStyle(game.guiSkin.FindStyle("box_frame_highlight"));
		styleEventBoxHighlight.font = game.fontLargeBold;
		styleEventBoxHighlight.padding = new RectOffset(20, 20, 0, 0);
		styleEventBoxHighlight.alignment = TextAnchor.MiddleLeft;

		styleCalendarBox = new GUIStyle(game.guiSkin.FindStyle("box_frame"));
		styleCalendarBox.font = game.fontLargeNormal;
		styleCalendarBox.padding = new RectOffset(20, 20, 0, 0);
		styleCalendarBox.alignment = TextAnchor.MiddleLeft;

		styleCalendarBoxHighlight = new GUIStyle(game.guiSkin.FindStyle("box_frame_highlight"));
		styleCalendarBoxHighlight.font = game.fontLargeBold;
		styleCalendarBoxHighlight.padding = new RectOffset(20, 20, 0, 0);
		styleCalendarBoxHighlight.alignment = TextAnchor.MiddleLeft;
	}
	
	public void OnActivate()
	{
		// init vars
		dropItemIndex = -1;
		dragItemIndex = -1;
		dragEventNumber = -1;

		// The tutorial shows until its flag is set, either by Escape in OnUpdate or by dismissing
		// the message box in OnDrawGUI.
		if (game.vars.tutorialAufbauphaseEventplanerDone == false)
		{
			state = State.Tutorial;
		}
		else
		{
			state = State.PickItem;
		}
	}

	// ---------------------------------------------------
	// OnUpdate
	// ---------------------------------------------------
	
	public void OnUpdate()
	{
		if (state == State.Tutorial)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				game.vars.tutorialAufbauphaseEventplanerDone = true;
				
				Game.SetGUIEnabled(true);
				state = State.PickItem;
			}
			
			return;
		}

		// init vars
		mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);	
		// Input.mousePosition is in screen pixels with y up from the bottom; the inverse GUI
		// matrix maps it into scaled GUI space and subtracting from GUI_HEIGHT flips y to match
		// GUI rects.
		scaledMousePos = GUI.matrix.inverse.MultiplyPoint3x4(mousePos);
		scaledMousePos.y = Game.GUI_HEIGHT - scaledMousePos.y;

		switch (state)
		{
			// --------------------------
			// PICK ITEM
			// --------------------------
			case State.PickItem:

				// init vars
				dragItemIndex = -1;
				dropItemIndex = -1;
				dragEventNumber = -1;

				bool mouseButton0pressed = Input.GetMouseButtonDown(0);
				
				// process input
				if (mouseButton0pressed == false && Input.GetKeyDown(KeyCode.Escape))
				{
					Game.SetGUIEnabled(true);
					state = State.Closed;
				}

				if (mouseButton0pressed == true)
				{
					Rect tempRect = rectScrollViewEvents;
					tempRect.x = rectScrollViewEvents.x;
					tempRect.y = rectScrollViewEvents.y;
					// The rightmost 60 units of the view never start a drag.
					tempRect.width = rectScrollViewEvents.width - 60.0f;
					tempRect.height = rectScrollViewEvents.height;

					if (tempRect.Contains(scaledMousePos)) 
					{
						Vector2 scrollViewMousePos;
						scrollViewMousePos.x = (scaledMousePos.x - rectScrollViewEvents.x);
						// Adding the scroll offset turns the on-screen y into a y within the whole
						// list. Example: slot height 50, view top 200, cursor y 295, scrolled by
						// 30 gives 125, so row 2 with dragOffset.y 25.
						scrollViewMousePos.y = (scaledMousePos.y - rectScrollViewEvents.y + scrollPosEvents.y);
						
						dragOffset.x = scrollViewMousePos.x;
						dragOffset.y = scrollViewMousePos.y % eventListSlotHeight;

						dragItemIndex = (int)(scrollViewMousePos.y / eventListSlotHeight);
						if (dragItemIndex < 0 || dragItemIndex >= game.vars.eventplanerEvents.Count)
							dragItemIndex = -1;

						if (dragItemIndex != -1)
						{
							dragEventNumber = game.vars.eventplanerEvents[dragItemIndex];
							if (dragEventNumber != -1)
							{
								// The event leaves the list while it is dragged; DragEventItem
								// puts it back at dragItemIndex if it is not dropped on the
								// calendar.
								game.vars.eventplanerEvents.RemoveAt(dragItemIndex);
								state = State.DragEventItem;
							}
						}
					}
				}

				// Checked again so a grab from the event list cannot also grab a calendar row in
				// the same click.
				if (state == State.PickItem)
				{
					// process input
					if (mouseButton0pressed == true)
					{
						Rect tempRect = rectScrollViewCalendar;
						tempRect.x = rectScrollViewCalendar.x;
						tempRect.y = rectScrollViewCalendar.y;
						tempRect.width = rectScrollViewCalendar.width - 60.0f;
						tempRect.height = rectScrollViewCalendar.height;

						if (tempRect.Contains(scaledMousePos)) 
						{
							Vector2 scrollViewMousePos;
							scrollViewMousePos.x = (scaledMousePos.x - rectScrollViewCalendar.x);
							scrollViewMousePos.y = (scaledMousePos.y - rectScrollViewCalendar.y + scrollPosCalendar.y);

							dragOffset.x = scrollViewMousePos.x;
							dragOffset.y = scrollViewMousePos.y % calendarListSlotHeight;

							dragItemIndex = (int)(scrollViewMousePos.y / calendarListSlotHeight);
							if (dragItemIndex < 0 || dragItemIndex >= game.vars.eventplanerCalendar.Length)
								dragItemIndex = -1;

							if (dragItemIndex != -1)
							{
								dragEventNumber = game.vars.eventplanerCalendar[dragItemIndex];
								if (dragEventNumber != -1)
								{
									// The source slot is emptied during the drag, so dropping the
									// item back on its own row counts as a valid drop.
									game.vars.eventplanerCalendar[dragItemIndex] = -1;
									state = State.DragCalendarItem;
								}
							}
						}
					}
				}

				break;		

			// --------------------------
			// DRAG EVENT ITEM
			// --------------------------
			case State.DragEventItem:

				// init vars
				dropItemIndex = -1;
				
				bool itemDropped = false;
				// Release is taken as the button no longer being held, so it is seen on the first
				// update where the button is up.
				bool mouseButton0released = (!Input.GetMouseButton(0));

				Rect tempRect2 = rectScrollViewCalendar;
				tempRect2.x = rectScrollViewCalendar.x;
				tempRect2.y = rectScrollViewCalendar.y;
				tempRect2.width = rectScrollViewCalendar.width - 60.0f;
				tempRect2.height = rectScrollViewCalendar.height;

			    Vector2 scrollViewMousePos2;
				scrollViewMousePos2.x = (scaledMousePos.x - rectScrollViewCalendar.x);
				scrollViewMousePos2.y = (scaledMousePos.y - rectScrollViewCalendar.y + scrollPosCalendar.y);

				// A drop lands only on an empty calendar row inside the view; releasing anywhere
				// else, or on an occupied row, sends the item back.
				if (tempRect2.Contains(scaledMousePos)) 
				{
					dropItemIndex = (int)(scrollViewMousePos2.y / calendarListSlotHeight);
					if (dropItemIndex < 0 || dropItemIndex > (game.vars.eventplanerCalendar.Length-1))
						dropItemIndex = -1;

					if (dropItemIndex != -1)
					{
						if (game.vars.eventplanerCalendar[dropItemIndex] == -1)
						{
							if (mouseButton0released)
							{
								game.vars.eventplanerCalendar[dropItemIndex] = dragEventNumber;
								itemDropped = true;
							}
						}
					}
				}

				// process input
				if (mouseButton0released)
				{
					if (itemDropped == false)
					{
						// Re-inserting at the index it was removed from restores the list's
						// previous order.
						game.vars.eventplanerEvents.Insert(dragItemIndex, dragEventNumber);
					}

					// init vars
					dropItemIndex = -1;
					dragItemIndex = -1;
					dragEventNumber = -1;

					state = State.PickItem;
				}

				break;

			// --------------------------
			// DRAG CALENDAR ITEM
			// --------------------------
			case State.DragCalendarItem:

				// init vars
				dropItemIndex = -1;

				bool itemDropped2 = false;
				bool mouseButton0released2 = (!Input.GetMouseButton(0));
				
				Rect tempRect3 = rectScrollViewCalendar;
				tempRect3.x = rectScrollViewCalendar.x;
				tempRect3.y = rectScrollViewCalendar.y;
				tempRect3.width = rectScrollViewCalendar.width - 60.0f;
				tempRect3.height = rectScrollViewCalendar.height;
				
			    Vector2 scrollViewMousePos3;
				scrollViewMousePos3.x = (scaledMousePos.x - rectScrollViewCalendar.x);
				scrollViewMousePos3.y = (scaledMousePos.y - rectScrollViewCalendar.y + scrollPosCalendar.y);
				
				if (tempRect3.Contains(scaledMousePos)) 
				{
					dropItemIndex = (int)(scrollViewMousePos3.y / calendarListSlotHeight);
					if (dropItemIndex < 0 || dropItemIndex > (game.vars.eventplanerCalendar.Length-1))
						dropItemIndex = -1;
					
					if (dropItemIndex != -1)
					{
						if (game.vars.eventplanerCalendar[dropItemIndex] == -1)
						{
							if (mouseButton0released2)
							{
								game.vars.eventplanerCalendar[dropItemIndex] = dragEventNumber;
								itemDropped2 = true;
							}
						}
					}
				}
				
				// process input
				if (mouseButton0released2)
				{
					if (itemDropped2 == false)
					{
						// A calendar item returning to the list goes before the first larger event
						// number, keeping an ascending list ascending. Example: list 1, 4, 7 and
						// event 5 stop at index 2, giving 1, 4, 5, 7; an event larger than all
						// leaves index equal to Count and is appended.
						int index = 0;
						for (index=0; index<game.vars.eventplanerEvents.Count; index++)
						{
							if (dragEventNumber < game.vars.eventplanerEvents[index])
								break;
						}

						game.vars.eventplanerEvents.Insert(index, dragEventNumber);
					}

					// init vars
					dropItemIndex = -1;
					dragItemIndex = -1;
					dragEventNumber = -1;
					
					state = State.PickItem;
				}
				
				break;
		}
	}

	// ---------------------------------------------------
	// OnDrawGUI
	// ---------------------------------------------------
	
	public void OnDrawGUI()
	{
		// The window and lists are drawn with GUI switched off during the tutorial; it is switched
		// back on just before the tutorial box at the end.
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(false);
		}
		else
		{
			Game.SetGUIEnabled(true);
		}

		GUI.Box(rectWindow, game.GetText("ID_EVENTPLANER"), game.guiSkin.FindStyle("box_window"));

		// draw calendar
		rectScrollViewCalendarContent.height = (game.config.wiesenphaseTage * calendarListSlotHeight);
		scrollPosCalendar = GUI.BeginScrollView(rectScrollViewCalendar, scrollPosCalendar, rectScrollViewCalendarContent);

		for (int i=0; i<game.config.wiesenphaseTage; i++)
		{
			int eventNumber = game.vars.eventplanerCalendar[i];
			
			// Each row carries two day numbers: row 0 reads 01/02 and row 3 reads 07/08.
			string text = game.GetText("ID_TAG") + " " + (2*i+1).ToString("00") + "/" + (2*i+2).ToString("00") + ": ";
			if (eventNumber != -1)
			{
				// Text keys are one-based with two digits, so event 0 uses ID_EVENT_01.
				text += game.GetText("ID_EVENT_" + (eventNumber+1).ToString("00"));
			}

			bool highlight = false;
			if (state == State.DragEventItem || state == State.DragCalendarItem)
			{
				// Only an empty row under the cursor lights up, matching the rows OnUpdate accepts
				// for a drop.
				if (i == dropItemIndex && game.vars.eventplanerCalendar[dropItemIndex] == -1)
				{
					highlight = true;
				}
			}

		    Rect rect = new Rect(0, i*calendarListSlotHeight, calendarListSlotWidth, calendarListItemHeight);
			if (highlight == false)
			{
				GUI.Box(rect, text, styleCalendarBox);
			}
			else
			{
				GUI.Box(rect, text, styleCalendarBoxHighlight);
			}
		}

		GUI.EndScrollView();

		// draw events
		rectScrollViewEventsContent.height = (game.vars.eventplanerEvents.Count * eventListSlotHeight);
		scrollPosEvents = GUI.BeginScrollView(rectScrollViewEvents, scrollPosEvents, rectScrollViewEventsContent);
		
		for (int i=0; i<game.vars.eventplanerEvents.Count; i++)
		{
			int eventNumber = game.vars.eventplanerEvents[i];
			
			string text = game.GetText("ID_EVENT_" + (eventNumber+1).ToString("00"));

		    Rect rect = new Rect(0, i*eventListSlotHeight, eventListSlotWidth, eventListItemHeight);
			GUI.Box(rect, text, styleEventBox);
		}

		GUI.EndScrollView();
		
		// draw drag item
		if (state == State.DragEventItem || state == State.DragCalendarItem)
		{
			if (dragItemIndex != -1)
			{
				string text = game.GetText("ID_EVENT_" + (dragEventNumber+1).ToString("00"));

				// Drawn after both scroll views end, so it floats over them at the cursor minus
				// the grab offset.
				Rect rect = new Rect(scaledMousePos.x-dragOffset.x, scaledMousePos.y-dragOffset.y, eventListSlotWidth, eventListItemHeight);
				GUI.Box(rect, text, styleDragItem);
			}
		}
		
		// close gui
		if (GUI.Button(rectButtonClose, game.GetText("ID_CLOSE")))
		{
			// Closing keeps every change, since drags edited game.vars directly.
			game.PlaySfx(game.sfxButton);

			Game.SetGUIEnabled(true);
			state = State.Closed;
		}	

		// draw tutorial message box
		if (state == State.Tutorial)
		{
			Game.SetGUIEnabled(true);
			if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_EVENTPLANER"))
			{
				game.vars.tutorialAufbauphaseEventplanerDone = true;

				Game.SetGUIEnabled(true);
				state = State.PickItem;
			}
		}
	}
}
