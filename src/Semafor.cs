//Semafor is a monitor-ment with syncronization
public class Semafor
{
	int semafor;
	
	public void Block()
	{
	}
	
	public void Unblock()
	{
	}
}
