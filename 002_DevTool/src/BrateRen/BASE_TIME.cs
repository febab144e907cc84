namespace BrateRen
{
   // don't confuse this with the time base in the specg "tbase" command.
   // Note the "tbase" commands only take base numbers: 16, 200.
   // The tpu code in the specg driver is hard-wired to base16
   public enum BASE_TIME
   {
      BASE_US,
      BASE_NS,
      BASE_PS,

      /// <summary>
      /// Count of real bases (3); new bases must go before it so the count stays right.
      /// </summary>
      NUM_BASE_TIMES,

      // some constants 
      BASE_DEFAULT = BASE_US,
      BASE_MIN = BASE_US,
      BASE_MAX = BASE_PS

   }
}
