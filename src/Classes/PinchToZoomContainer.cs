/*
 * Zooms its single child view with a pinch, from scale 1 upward, around the point between the
 * fingers. On start it records the child's scale and anchors the child top-left. While running it
 * rescales and shifts the child inside the container. On completion it stores the offset as a
 * fraction of the container's size for the next pinch.
 */
using System;
using Xamarin.Forms;

namespace ImoCorretor.Classes
{
    /// <summary>
    /// Holds one view (a photo) and zooms it with a pinch: the scale grows with the fingers, from 1
    /// up, around the point between them, and the view stays inside the container.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        double escalaAtual = 1;
        double escalaInicial = 1;
        double deslocamentoX;
        double deslocamentoY;

        public PinchToZoomContainer()
        {
            var pinca = new PinchGestureRecognizer();
            pinca.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinca);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    escalaInicial = Content.Scale;
                    Content.AnchorX = 0;
                    Content.AnchorY = 0;
                    break;
                case GestureStatus.Running:
                    // e.Scale is the change since the last update, so 1.1 at scale 1 makes 1.1;
                    // Math.Max stops zooming out below the original size.
                    escalaAtual = Math.Max(1, escalaAtual + (e.Scale - 1) * escalaInicial);
                    double origemX = e.ScaleOrigin.X * Content.Width;
                    double origemY = e.ScaleOrigin.Y * Content.Height;
                    double x = origemX - (origemX - deslocamentoX * Width) * escalaAtual / escalaInicial;
                    double y = origemY - (origemY - deslocamentoY * Height) * escalaAtual / escalaInicial;
                    // Clamps the offset between 0 and minus the extra size: a 300-wide child at
                    // scale 2 may move from -300 to 0, so its edges never come inside the
                    // container.
                    Content.TranslationX = Math.Min(0, Math.Max(x, -Content.Width * (escalaAtual - 1)));
                    Content.TranslationY = Math.Min(0, Math.Max(y, -Content.Height * (escalaAtual - 1)));
                    Content.Scale = escalaAtual;
                    break;
                case GestureStatus.Completed:
                    // The size checks avoid dividing by zero before the container is laid out.
                    deslocamentoX = Width > 0 ? Content.TranslationX / Width : 0;
                    deslocamentoY = Height > 0 ? Content.TranslationY / Height : 0;
                    break;
            }
        }
    }
}
