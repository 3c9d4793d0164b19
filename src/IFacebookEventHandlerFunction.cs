/*
 * Delegate types for callbacks that take no data or a CEvent.
 */
using UnityEngine;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);
