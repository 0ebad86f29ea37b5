/*
 * What a Command asks for; the scripts name no kind of command yet.
 */
public enum CommandType
{
}
