// Stand-in for the social plug-in's event type, which the callback shapes in
// src/IFacebookEventHandlerFunction.cs name.
public class CEvent
{
}
