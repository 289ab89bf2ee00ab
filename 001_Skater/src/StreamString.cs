/*
 * The type of the main window's pipe reader and writer fields. No code opens the pipe, so the
 * class has no members.
 */
public class StreamString
{
}
