namespace Calnotia.Common.Renderers
{
    /// <summary>
    /// LoadingSpinner must provide this enum.
    /// </summary>
    public enum ShapeType{
        /// <summary>
        /// The box.
        /// </summary>
        Box,
        /// <summary>
        /// The circle.
        /// </summary>
        Circle,
        /// <summary>
        /// Circle with an indicator shape.
        /// </summary>
        CircleIndicator
    }
}
