namespace EvteRio.Utils
{
}
