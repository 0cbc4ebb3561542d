// Stand-in for UnityEngine.SocialPlatforms: a script imports the namespace but calls nothing in it,
// so it holds only the platform interface that names it.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
