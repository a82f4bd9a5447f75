/* Stand-in for the native KM library: only the set-up calls RalriZo imports. Nothing needs
   setting up here, so they just count how often the library is in use. */

static int s_iInitCount = 0;

int KmInitialize( void )
{
  s_iInitCount++;
  return 0;
}

int KmDeinitialize( void )
{
  if( s_iInitCount > 0 ) s_iInitCount--;
  return 0;
}
