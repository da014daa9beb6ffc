/*
 * JS API response carrying the type of movie to play.
 */
using System;
using Domain.BL.JsApi;

namespace Domain.BL.Sound
{
    public class MoviePlayResponse : JsApiResponse
    {
        public MovieType Type { get; set; }
    }
}
