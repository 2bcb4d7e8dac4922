namespace DG.Tweening { public class Placeholder {} }
