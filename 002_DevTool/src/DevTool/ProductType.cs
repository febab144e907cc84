namespace DevTool
{
   public enum ProductType
   {
      /// <summary>
      /// Value 0, so an unassigned product type is Invalid rather than a real product.
      /// </summary>
      Invalid,

      // platforms that use these tools compile with these same defines in wedg.pl
      Mc33816SingleTargetIde,
      ETpuSingleTargetIde,
      Cpu32SingleTargetIde,

      // There are two tools that build full-system targets: "specgen" and wedg.pl. By convention, both of 
      // these tools generate -DFULL_SYSTEM_IDE, if that is desired
      FullSystemIde
   }
}
