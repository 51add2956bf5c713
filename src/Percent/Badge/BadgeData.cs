/*
 * Holds one badge entry: a game id, icon URL and store URL.
 */
namespace Percent.Badge
{
	public struct BadgeData
	{
		internal int               	gameId;	
    	internal string				iconUrl;
		internal string            	storeUrl;
	}
}
