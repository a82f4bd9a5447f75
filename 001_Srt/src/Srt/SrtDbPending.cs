using System;
using System.Collections.Generic;

namespace Srt
{
	// Members that later issues fill; until then they throw, naming the issue.
	internal abstract partial class SrtDbStdBase
	{
	}
}
