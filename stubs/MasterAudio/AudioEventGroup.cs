// Stand-in for Master Audio's event group, named by ICustomEventReceiver: empty.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup { }
}
