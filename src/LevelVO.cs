public class LevelVO 
{
	// -1 locked, 0 open, 1 passed
	public string status;
	public string star;
	public string[] arrayMap;
}
