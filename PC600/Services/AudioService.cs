using System;
using System.IO;
using OpenNETCF.Media;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>Plays the sound files of the audio cues; a relative file name is beside the program.</summary>
	public class AudioService : IAudioService
	{
		public void PlayPunchAudio(string filename)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename.Replace('\\', Path.DirectorySeparatorChar));
			new SoundPlayer(path).Play();
		}
	}
}
