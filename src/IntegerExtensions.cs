/// <summary>
/// Appends an English ordinal suffix to an integer's decimal text. Endings 11, 12 and 13 are
/// checked first, so 112 gives "112th" while 22 gives "22nd" and -1 gives "-1st".
/// </summary>
public static class IntegerExtensions
{
	public static string DisplayWithSuffix(this int num)
	{
		if( num.ToString().EndsWith("11") || num.ToString().EndsWith("12") ||  num.ToString().EndsWith("13"))
			return num.ToString() + "th";
		else
		{
			if (num.ToString().EndsWith("1"))
				return num.ToString() + "st";
			else if (num.ToString().EndsWith("2"))
				return num.ToString() + "nd";
			else if (num.ToString().EndsWith("3"))
				return num.ToString() + "rd";
			else
				return num.ToString() + "th";
		}			
	}
}
