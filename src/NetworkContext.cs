/// <summary>
/// Lists four contexts with explicit values 0 to 3, so reordering members keeps each number.
/// </summary>
public enum NetworkContext
{
    Dev = 0,
    Prod = 1,
    Demo = 2,
    QA = 3
}
