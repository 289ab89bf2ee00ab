public class StreamString
{
}
