/* Stand-in for the native KM library: only the set-up calls RalriZo imports. Nothing needs
   setting up here, so both succeed at once. */

int KmInitialize( void )
{
  return 0;
}

int KmDeinitialize( void )
{
  return 0;
}
